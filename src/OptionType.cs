/// <summary>
/// SFX is 0, the value an unset OptionType field holds.
/// </summary>
public enum OptionType
{
    SFX, MUSIC, ADS_TRACKING
}
