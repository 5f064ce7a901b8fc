/*
 * Wraps Vungle's static API with two placements: index 0 for rewarded video and index 1 for
 * interstitial. The play methods store the caller's callback in a static event and mute audio.
 * Vungle's events, hooked in OnEnable, then reload placements, fire the stored callback and
 * restore audio. Initial also starts loading the video placement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VungleSDKManager : MonoBehaviour, ISDKManager
{
    public static event Action<bool> _AdFinishedEvent;

    public static event Action onInterCloseEvent;

    public void Initial()
    {
        SDKController.SDKLog("初始化", "Vungle");
        Vungle.init(SDKData.VUNGLE_KEY_ANDROID, SDKData.placementsID);

        SDKController.SDKLog("加载vungle视频", "Vungle");
        Vungle.loadAd(SDKData.placementsID[0]);
    }

    /// <summary>
    /// 检查是否能播放视频，0是视频广告，1是插屏
    /// </summary>
    /// <returns></returns>
    public bool AdsVideoIsAvailable(int index = 0)
    {
        // Index 0 checks the video placement and 1 the interstitial. Any other index falls outside
        // placementsID.
        return Vungle.isAdvertAvailable(SDKData.placementsID[index]);
    }


    public void PlayVideoAds(Action<bool> callBack)
    {
        SDKController.SDKLog("调用播放视频", "Vungle");
        _AdFinishedEvent = callBack;
        if (AdsVideoIsAvailable(0))
        {

            Vungle.playAd(SDKData.placementsID[0]);
            Singleton<SDKController>.Instance.TempCloseAudio();
        }
        else if (callBack != null)
        {
            callBack(false);
        }
    }

    public void PlayInterAd(Action callBack = null)
    {
        SDKController.SDKLog("调用播放插屏", "Vungle");
        onInterCloseEvent = callBack;
        Dictionary<string, object> options = new Dictionary<string, object>();

        options["orientation"] = true;
        if (AdsVideoIsAvailable(1))
        {
            Vungle.playAd(options, SDKData.placementsID[1]);
            Singleton<SDKController>.Instance.TempCloseAudio();
        }
    }

    public void LoadInterAd()
    {
        SDKController.SDKLog("加载插屏", "Vungle");
        Vungle.loadAd(SDKData.placementsID[1]);
    }

    /// <summary>
    /// Hooks Vungle's events while the component is enabled and unhooks them in OnDisable, so
    /// handlers are never attached twice.
    /// </summary>
    private void OnEnable()
    {
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdFinishedEvent += onAdFinishedEvent;
        Vungle.adPlayableEvent += adPlayableEvent;
    }

    private void OnDisable()
    {
        Vungle.onAdStartedEvent -= onAdStartedEvent;
        Vungle.onAdFinishedEvent -= onAdFinishedEvent;
        Vungle.adPlayableEvent -= adPlayableEvent;
    }

    void onAdStartedEvent(string placementID)
    {
        // Reloading as soon as a video starts prepares the next video while the current one plays.
        if (placementID == SDKData.placementsID[0])
        {
            SDKController.SDKLog("加载vungle视频", "Vungle");
            Vungle.loadAd(SDKData.placementsID[0]);
        }
        SDKController.SDKLog("播放广告"+ placementID, "Vungle");
    }

    void onAdFinishedEvent(string placementID, AdFinishedEventArgs arg)
    {
        // The video placement reports whether the view was completed. Any other placement counts
        // as an interstitial: it is reloaded and its close callback fires.
        if (placementID == SDKData.placementsID[0])
        {
            if (_AdFinishedEvent != null)
            {
                _AdFinishedEvent(arg.IsCompletedView);
            }
        }
        else
        {
            LoadInterAd();
            if (onInterCloseEvent != null)
            {
                onInterCloseEvent();
            }
        }

        Singleton<SDKController>.Instance.RecoverAudio();
    }

    void adPlayableEvent(string placementID, bool playable)
    {
        // A video playable event, whether true or false, also triggers an interstitial load, so
        // the interstitial loads after the video.
        if (placementID == SDKData.placementsID[0])
        {
            LoadInterAd();
        }

        // An unplayable placement is reloaded at once, the video here and the interstitial in the
        // check below.
        if (placementID == SDKData.placementsID[0] && !playable)
        {
            
            SDKController.SDKLog("加载vungle视频", "Vungle");
            Vungle.loadAd(SDKData.placementsID[0]);
        }

        if (placementID == SDKData.placementsID[1] && !playable)
        {
            LoadInterAd();
        }
        SDKController.SDKLog("初始化回调"+ placementID + "  "+ playable, "Vungle");
    }
}
