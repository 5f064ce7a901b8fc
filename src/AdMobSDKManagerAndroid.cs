/*
 * Wraps the admob plugin's Admob singleton for one top banner and interstitial ads. Initial runs
 * LoadInterAd only once per process because of a static flag. LoadInterAd gets the Admob instance,
 * initializes it with the banner and interstitial keys from SDKData, subscribes both event
 * handlers and requests the first interstitial. The banner handler records load state, which
 * decides whether ShowAd_Banner marks the banner as showing and broadcasts BannerStateChange.
 * ShowAd_Inter stores a one-shot callback; the interstitial close event runs it, raises
 * onInterCloseEvent and requests the next interstitial. The ad field is null until LoadInterAd has
 * run, so every show, close and ready query needs Initial first.
 */
using System;
using UnityEngine;
using admob;

public class AdMobSDKManagerAndroid : MonoBehaviour,IAdMobSDKManager
{
    public event Action<bool> onInterCloseEvent;
    bool _isBannerShowing = false;
    public bool isBannerShowing
    {
        get
        {
            return _isBannerShowing;
        }
    }

    Admob ad;
    bool bannerIsLoaded;
    Action interCallback;

    public bool interAdsLoaded
    {
        get
        {
            return ad.isInterstitialReady();
        }
    }
    
    public bool InterAdsIsReady()
    {
        return ad.isInterstitialReady();
    }

    public bool BannerAdsIsReady()
    {
        return bannerIsLoaded;
    }

    /// <summary>
    /// Static, so it is shared by every instance and survives scene reloads; a second component
    /// calling Initial only logs and keeps using whatever ad field it already has.
    /// </summary>
    static bool alreadyInitial = false; //是否已经初始化过该sdk
    
    public void Initial()
    {
        SDKController.SDKLog("初始化", SDKName.Admob);
        if (!alreadyInitial)
        {
            LoadInterAd();
            alreadyInitial = true;
        }
    }
    
    public void LoadInterAd()
    {
        ad = Admob.Instance();
        ad.initAdmob(SDKData.ADMOB_BANNER_KEY, SDKData.ADMOB_INTER_KEY);
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.bannerEventHandler += onBannerEvent;
        ad.loadInterstitial();
    }

    public void ShowAd_Banner()
    {
        SDKController.SDKLog("调用显示Banner", SDKName.Admob);
        // The banner is requested whatever its load state. isBannerShowing only turns true, with a
        // broadcast, when an earlier banner event already set bannerIsLoaded. The "defaultBanner"
        // name must match the one given to removeBanner.
        ad.showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        if (bannerIsLoaded)
        {
            _isBannerShowing = true;
            UFEventCenter.BroadCast(GalveRelEvent.BannerStateChange,_isBannerShowing);
        }
        
    }

    public void ShowAd_Inter(Action callback = null)
    {
        SDKController.SDKLog("调用显示插屏", SDKName.Admob);
        // Replaces any earlier pending callback, so only the most recent caller is notified on the
        // next close.
        interCallback = callback;
        //显示插屏
        if (ad.isInterstitialReady())
        {
            SDKController.SDKLog("显示插屏", SDKName.Admob);
            ad.showInterstitial();
        }
        else
        {
            SDKController.SDKLog("加载插屏", SDKName.Admob);
            ad.loadInterstitial();   //重新加载插屏资源
            ad.showInterstitial();
        }
    }

    public void CloseAd_Banner()
    {
        ad.removeBanner("defaultBanner");
        // Always reports the banner as hidden and broadcasts, even if it was never shown.
        _isBannerShowing = false;
        UFEventCenter.BroadCast(GalveRelEvent.BannerStateChange,_isBannerShowing);
    }


    /// <summary>
    /// 插屏事件回调
    /// </summary>
    void onInterstitialEvent(string eventName, string msg)
    {
        SDKController.SDKLog("插屏 " + eventName + " " + msg, SDKName.Admob);

        if (eventName == AdmobEvent.onAdClosed)
        {
            // The callback is cleared before it runs, so it fires at most once per show, even if
            // it starts another interstitial that stores a new callback.
            Action callback = interCallback;
            interCallback = null;
            if (callback != null)
            {
                callback();
            }
            if (onInterCloseEvent != null)
            {
                onInterCloseEvent(true);
            }
            // Loading the next interstitial right after close keeps one ready for the next
            // ShowAd_Inter.
            ad.loadInterstitial();   //关闭后加载下一个插屏
        }
    }

    /// <summary>
    /// Banner事件回调
    /// </summary>
    void onBannerEvent(string eventName, string msg)
    {
        SDKController.SDKLog("Banner " + eventName + " " + msg, SDKName.Admob);

        // Banner events other than loaded and failed leave bannerIsLoaded unchanged.
        if (eventName == AdmobEvent.onAdLoaded)
        {
            bannerIsLoaded = true;
        }
        else if (eventName == AdmobEvent.onAdFailedToLoad)
        {
            bannerIsLoaded = false;
        }
    }
    
    
    
    
}
