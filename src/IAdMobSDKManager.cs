/*
 * Contract for a banner and interstitial ad manager: setup, readiness checks, banner show and
 * close, and interstitials with an optional callback.
 */
using System;
public interface IAdMobSDKManager
{
    bool isBannerShowing { get; }
    event Action<bool> onInterCloseEvent;
    void Initial();
    bool BannerAdsIsReady();
    void LoadInterAd();
    bool InterAdsIsReady();
    void ShowAd_Banner();
    void CloseAd_Banner();
    void ShowAd_Inter(Action callback = null);
}
