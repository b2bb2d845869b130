/// <summary>
/// Names three rotate states: STATE1, STATE2 and RELEASED.
/// </summary>
public enum RotateState
{
    STATE1,
    STATE2,
    RELEASED
}
