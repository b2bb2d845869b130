/// <summary>
/// SOUND is an alias of SFX, so both are 0, MUSIC is 1 and ADS_TRACKING is 2.
/// </summary>
public enum OptionType
{
    SFX, SOUND = SFX, MUSIC, ADS_TRACKING
}
