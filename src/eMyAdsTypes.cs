/// <summary>
/// The file is eMyAdsType.cs but the type is eMyAdsTypes.
/// </summary>
public enum eMyAdsTypes
{
    VIDEO,
    INTERSTITIAL,
    BANNER
};
