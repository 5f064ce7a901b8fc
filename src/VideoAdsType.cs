/// <summary>
/// Video ad network choices Vungle and UnityAds, numbered zero and one.
/// </summary>
public enum VideoAdsType
{
    Vungle,
    UnityAds,
}
