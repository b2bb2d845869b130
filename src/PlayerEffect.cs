/// <summary>
/// Names player effects; APPLAUSE is its only member.
/// </summary>
public enum PlayerEffect
{
    APPLAUSE
}
