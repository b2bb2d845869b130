using UnityEngine;

/// <summary>
/// Mouse reader for button 0 that splits the screen at half its width.
/// </summary>
public class MouseInputHandler : InputHandler
{
    protected float halfW;
    protected float halfH;

    // Use this for initialization
    void Start()
    {
        // Set once in Start, so a later resolution or orientation change does not move the split.
        halfW = Screen.width / 2.0f;        //pobieram wymiar ekranu w px
        halfH = Screen.width / 2.0f;        //WAZNE brać width - w hTouch uzywam wysokosc ekranu
    }

    public override bool leftPressed()
    {
        // GetMouseButtonDown is true only on the frame the button goes down, so one click gives
        // one action.
        if (Input.GetMouseButtonDown(0))            //dla pojedynczego klikniecia myszy powoduje true (dlatego nazwa pressed - wcisniety, nie hold)
        {
            // x exactly at halfW counts as right, because the right checks use >=. With width
            // 1080, halfW is 540 and x 540 is right.
            if (Input.mousePosition.x < halfW)          //i klik lewej polowy ekranu
                return true;
        }

        return false;
    }

    public override bool leftHold()
    {
        if (Input.GetMouseButton(0))
        { 
            if (Input.mousePosition.x < halfW)          //i klik lewej polowy ekranu
                return true;
        }

        return false;
    }

    public override bool rightPressed()
    {
        if (Input.GetMouseButtonDown(0))            //dla pojedynczego klikniecia myszy powoduje true (dlatego nazwa pressed - wcisniety, nie hold)
        {
            if (Input.mousePosition.x >= halfW)         //i klik prawej polowy ekranu
                return true;
        }

        return false;
    }

    public override bool upPressed()
    {
        if (Input.GetMouseButtonDown(0))            //dla pojedynczego klikniecia myszy powoduje true (dlatego nazwa pressed - wcisniety, nie hold)
        {
            if (Input.mousePosition.x >= halfH)         //i klik prawej polowy ekranu
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Any click anywhere counts as down, so the same click also reports left or right.
    /// </summary>
    public override bool downPressed()
    {
        if (Input.GetMouseButtonDown(0))            //dla pojedynczego klikniecia myszy powoduje true (dlatego nazwa pressed - wcisniety, nie hold)
        {
            return true;
        }
        return false;
    }

    public override bool rightHold()
    {
        if (Input.GetMouseButton(0))
        { 
            if (Input.mousePosition.x >= halfW)         //i klik prawej polowy ekranu
                return true;
        }

        return false;
    }

}
