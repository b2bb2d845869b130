/// <summary>
/// Names two music tracks: the default one and LEVEL1.
/// </summary>
public enum MusicType 
{
    DEFAULT, LEVEL1
}
