/// <summary>
/// Names three ad formats: video, interstitial and banner.
/// </summary>
public enum eMyAdsTypes
{
    VIDEO,
    INTERSTITIAL,
    BANNER
};
