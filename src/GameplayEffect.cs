/// <summary>
/// Names four gameplay effects: throw, lost, next level and whoosh.
/// </summary>
public enum GameplayEffect
{
    THROW,
    LOST,
    NEXT_LEVEL,
    WHOOSH
}
