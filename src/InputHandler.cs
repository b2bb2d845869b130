using UnityEngine;

/// <summary>
/// Base of the input readers GameEngine polls each frame. Pressed is true on the frame a press
/// starts, hold while it lasts.
/// </summary>
public abstract class InputHandler : MonoBehaviour
{
    public abstract bool leftPressed();

    public abstract bool leftHold();

    public abstract bool rightPressed();

    public abstract bool rightHold();

    public abstract bool upPressed();

    public abstract bool downPressed();
}
