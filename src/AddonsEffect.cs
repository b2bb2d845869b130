/// <summary>
/// Names the add-on effects; SPEED_UP is its only member.
/// </summary>
public enum AddonsEffect
{
    SPEED_UP
}
