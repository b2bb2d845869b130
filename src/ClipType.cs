/// <summary>
/// Names six clip kinds, from MUSIC through UI_EFFECT to ADDONS.
/// </summary>
public enum ClipType 
{
	MUSIC,
	PLAYER,
	GAMEPLAY_EFFECT,
	UI_EFFECT,
	SPECIAL,
	ADDONS,
}
