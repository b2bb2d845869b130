/// <summary>
/// Names three emotions: normal, surprised and angry.
/// </summary>
public enum Emotion
{
    NORMAL,
    SURPRISED,
    ANGRY
}
