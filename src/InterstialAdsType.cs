/// <summary>
/// Interstitial ad networks Admob, Vungle and UnityAds, numbered zero to two.
/// </summary>
public enum InterstialAdsType
{
    Admob,
    Vungle,
    UnityAds,
}
