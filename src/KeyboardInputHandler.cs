/*
 * Answers the InputHandler queries from the keyboard: the arrows give left, right and up, and
 * Space gives down.
 */
using UnityEngine;

public class KeyboardInputHandler : InputHandler
{
    /// <summary>
    /// GetKeyDown is true only in the frame the key goes down, while the hold variants use GetKey.
    /// </summary>
    public override bool leftPressed()
    {
        return Input.GetKeyDown(KeyCode.LeftArrow);
    }

    public override bool leftHold()
    {
        return Input.GetKey(KeyCode.LeftArrow);
    }

    public override bool rightPressed()
    {
        return Input.GetKeyDown(KeyCode.RightArrow);
    }

    public override bool rightHold()
    {
        return Input.GetKey(KeyCode.RightArrow);
    }

    public override bool upPressed()
    {
        return Input.GetKeyDown(KeyCode.UpArrow);
    }

    public override bool downPressed()
    {
        return Input.GetKeyDown(KeyCode.Space);
    }
}
