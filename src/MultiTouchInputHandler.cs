/*
 * Turns touch input into the InputHandler left and right queries by splitting the screen at its
 * horizontal midpoint. Start caches that split and a height cut-off once, so the fields stay zero
 * until Start has run. Press queries look for a touch in its Began phase, and hold queries look
 * for Stationary or Moved touches. Up and down read mouse button 0 instead of the touch list.
 */
using UnityEngine;

public class MultiTouchInputHandler : InputHandler
{
    /// <summary>
    /// Screen midpoint in pixels: touches with x below it count as left, and those at or above it
    /// count as right.
    /// </summary>
    protected float halfW;
    /// <summary>
    /// Half the screen height, although upPressed and downPressed compare it against mouse x.
    /// </summary>
    protected float halfH;
    /// <summary>
    /// Height cut-off, with Unity's screen y rising from the bottom: press queries ignore touches
    /// at or above it, for example 1536 px on a 1920 px tall screen, so the top fifth is left out.
    /// </summary>
    protected float touchH;

    // Use this for initialization
    void Start()
    {
        // Screen size is read only here, so later size changes do not move the split.
        halfW = Screen.width / 2.0f;        //pobieram wymiar ekranu w px
        halfH = Screen.height / 2.0f;
        touchH = 4.0f * Screen.height / 5.0f;
    }

    public override bool leftPressed()
    {
        if (Input.touchCount > 0)
        {
            // One matching touch is enough, and other fingers elsewhere do not block it.
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    if (Input.touches[i].position.x < halfW)          //i klik lewej polowy ekranu
                    {
                        if (Input.touches[i].position.y < touchH)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    public override bool leftHold()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                // Hold skips Began touches, so it turns true only from the frame after the finger
                // lands, and it has no height cut-off.
                if (Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved)
                {
                    if (Input.touches[i].position.x < halfW)          //i klik lewej polowy ekranu
                        return true;
                }
            }
        }
        return false;
    }

    public override bool rightPressed()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    if (Input.touches[i].position.x >= halfW)         //i klik prawej polowy ekranu
                    {
                        if (Input.touches[i].position.y < touchH)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    public override bool upPressed()
    {
        if (Input.GetMouseButtonDown(0))            //dla pojedynczego klikniecia myszy powoduje true (dlatego nazwa pressed - wcisniety, nie hold)
        {
            // On a 1080 by 1920 screen halfH is 960, so a click at x 960 or more counts as up.
            if (Input.mousePosition.x >= halfH)
                return true;
        }

        return false;
    }

    public override bool downPressed()
    {
        if (Input.GetMouseButtonDown(0))            //dla pojedynczego klikniecia myszy powoduje true (dlatego nazwa pressed - wcisniety, nie hold)
        {
            // With the same 960 split, x 960 or less counts as down, so a click at exactly 960
            // satisfies both.
            if (Input.mousePosition.x <= halfH)
                return true;
        }

        return false;
    }

    public override bool rightHold()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved)
                {
                    if (Input.touches[i].position.x >= halfW)         //i klik prawej polowy ekranu
                        return true;
                }
            }
        }
        return false;   
    }

}
