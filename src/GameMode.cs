/// <summary>
/// Names the two game modes: endless play and levels.
/// </summary>
public enum GameMode 
{
    ENDLESS,
    LEVELS,
}
