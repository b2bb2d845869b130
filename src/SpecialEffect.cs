/// <summary>
/// Names three special effects: coin, lost and unlocked.
/// </summary>
public enum SpecialEffect
{
	COIN, LOST, UNLOCKED
}
