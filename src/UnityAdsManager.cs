/*
 * Wraps the Unity Ads Advertisement API. Initial runs only when the platform is supported, the SDK
 * is not yet initialised, and a game ID is set. Each show method stores the caller's callback in a
 * static event, shows the ad with a result handler, and mutes game audio through SDKController.
 * The static handler restores the audio and fires the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour, ISDKManager
{
    public bool enableTestMode;                   // If set to `true` enables test mode where no real ads will be displayed
    public bool showInfoLogs = false;
    public bool showDebugLogs = false;
    public bool showWarningLogs = true;
    public bool showErrorLogs = true;


    /// <summary>
    /// These static events are assigned, not added to, by the show methods, so only the most recent
    /// request's callback is kept.
    /// </summary>
    public static event Action<bool> _AdFinishedEvent;

    public static event Action onInterCloseEvent;

    public void Initial()
    {
        string gameId = SDKData.UNITY_KEY_ANDROID;

        // The checks run in order and the first match returns, so an already-initialised SDK is
        // never initialised again.
        if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unity Ads is not supported on the current runtime platform.");
            return;
        }
        else if (Advertisement.isInitialized)
        {
            Debug.LogWarning("Unity Ads is already initialized.");
            return;
        }
        else if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("The game ID value is not set. A valid game ID is required to initialize Unity Ads.");
            return;
        }

        if (enableTestMode && !Debug.isDebugBuild)
        {
            Debug.LogWarning("Development Build must be enabled in Build Settings to enable test mode for Unity Ads.");
        }

        // Test mode needs both the flag and a debug build. With the flag on in a release build,
        // the warning above is logged and real ads are initialised.
        bool enableTestModeActual = Debug.isDebugBuild && enableTestMode;

        Debug.Log(string.Format("Precheck done. Initializing Unity Ads for game ID {0} with test mode {1}...", gameId, enableTestModeActual ? "enabled" : "disabled"));

        SDKController.SDKLog("初始化","UnityAds");
        Advertisement.Initialize(gameId, enableTestModeActual);
    }

    public static bool isShowing
    {
        get { return Advertisement.isShowing; }
    }

    public static bool isSupported
    {
        get { return Advertisement.isSupported; }
    }

    public static bool isInitialized
    {
        get { return Advertisement.isInitialized; }
    }

    /// <summary>
    /// This method is used to determine whether or not Unity Ads is ready to be shown.
    /// </summary>
    public bool IsReady()
    {
        return IsReady(null);
    }

    /// <summary>
    /// An empty zone ID is turned into null, the same value the parameterless overload passes.
    /// </summary>
    public bool IsReady(string zoneID)
    {
        if (string.IsNullOrEmpty(zoneID))
        {
            zoneID = null;
        }

        return Advertisement.IsReady(zoneID);
    }




    /// <summary>
    /// 显示视频广告
    /// </summary>
    /// <param name="callBack"></param>
    public void ShowVideoAds(Action<bool> callBack)
    {
        SDKController.SDKLog("调用显示视频广告", "UnityAds");
        // This replaces any earlier callback. If the ad is not ready, the callback gets false at
        // once and no handler will fire.
        _AdFinishedEvent = callBack;

        string zoneId = SDKData.UNITY_VIDEO_ZONEID;
        if (Advertisement.IsReady(zoneId))
        {
            SDKController.SDKLog("显示广告:成功" + zoneId, "UnityAds");
            var options = new ShowOptions { resultCallback = VideoAdsShowResultHandler };
            Advertisement.Show(zoneId, options);
            // The audio stays muted until VideoAdsShowResultHandler calls RecoverAudio.
            Singleton<SDKController>.Instance.TempCloseAudio();
        }
        else if (callBack != null)
        {
            callBack(false);
        }
    }

    /// <summary>
    /// 显示插屏广告
    /// </summary>
    /// <param name="callBack"></param>
    public void ShowInterAds(Action callBack = null)
    {
        SDKController.SDKLog("调用显示插屏广告", "UnityAds");
        onInterCloseEvent = callBack;

        string zoneId = SDKData.UNITY_INTER_ZONEID;
        if (Advertisement.IsReady(zoneId))
        {
            SDKController.SDKLog("显示广告:成功" + zoneId, "UnityAds");
            var options = new ShowOptions { resultCallback = InterAdsShowResultHandler };
            Advertisement.Show(zoneId, options);
            Singleton<SDKController>.Instance.TempCloseAudio();
        }
    }

    /// <summary>
    /// Only Finished reports true. Skipped and Failed both report false, so no reward is given.
    /// </summary>
    private static void VideoAdsShowResultHandler(ShowResult result)
    {
        SDKController.SDKLog("显示广告回调" +result.ToString(), "UnityAds");
        Singleton<SDKController>.Instance.RecoverAudio();
        switch (result)
        {
            case ShowResult.Finished:

                if (_AdFinishedEvent != null)
                {
                    _AdFinishedEvent(true);
                }
                break;
            case ShowResult.Skipped:
                
                if (_AdFinishedEvent != null)
                {
                    _AdFinishedEvent(false);
                }
                break;
            case ShowResult.Failed:
                
                if (_AdFinishedEvent != null)
                {
                    _AdFinishedEvent(false);
                }
                break;
        }
    }

    private static void InterAdsShowResultHandler(ShowResult result)
    {
        SDKController.SDKLog("显示广告回调" + result.ToString(), "UnityAds");
        Singleton<SDKController>.Instance.RecoverAudio();
        // The close callback fires whatever the result, including a failed show.
        if (onInterCloseEvent != null)
        {
            onInterCloseEvent();
        }
    }
}
