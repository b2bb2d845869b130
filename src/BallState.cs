/// <summary>
/// Names five ball states: in the air, left, right, lost or grabbed.
/// </summary>
public enum BallState
{
    AIR,
    LEFT,
    RIGHT,
    LOST,
    GRABBED
}
