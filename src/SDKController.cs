/*
 * Acts as the single entry point for ads, rating, purchases, leaderboard and sharing. In Awake it
 * creates one persistent GameObject per SDK manager, initialises each one, and after three seconds
 * reads server parameters. Those parameters set the per-network weights and the banner and
 * interstitial switches. Video and interstitial requests check which networks are ready, pick one
 * by those weights, and ask the unready networks to load again. Until GetServerParams has run,
 * both weight tables are empty and interCount is 0, so ad requests return early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKController : Singleton<SDKController>
{
    private VungleSDKManager _vungle;
    private IAdMobSDKManager _admob;
    private UnityAdsManager _unityAds;
    private IRateManager _rate;
    private IGameCenter _gameCenter;
    private IPurchasing _purchasing;
    public UmengSDKManager _umeng;
    
    
    public bool verifyMode;
    public bool shareMini;
    public bool showBanner;
    public int interCount;

    /// <summary>
    /// Per-network weights. Only entries greater than 0 allow showing, and a larger weight makes
    /// that network proportionally more likely to be picked.
    /// </summary>
    private Dictionary<VideoAdsType, int> videoChance = new Dictionary<VideoAdsType, int>();
    private Dictionary<InterstialAdsType, int> interstitialChance = new Dictionary<InterstialAdsType, int>();

    public TextAsset itemDataText;

    /// <summary>
    /// Index 0 asks about the rewarded video placement, as opposed to index 1 for the interstitial.
    /// </summary>
    public bool videoIsReady
    {
        get
        {
            bool vungleReady = _vungle.AdsVideoIsAvailable(0);
            bool unityReady = _unityAds.IsReady(SDKData.UNITY_VIDEO_ZONEID);

            return vungleReady || unityReady;
        }
    }

    public bool interIsReady
    {
        get
        {
            bool interAdmobReady = _admob.InterAdsIsReady();
            bool interVungleReady = _vungle.AdsVideoIsAvailable(1);
            bool interUnityReady = _unityAds.IsReady(SDKData.UNITY_INTER_ZONEID);

            return interAdmobReady || interVungleReady || interUnityReady;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // AddComponent runs the manager's Awake and OnEnable at once, so VungleSDKManager's event
        // hooks exist before Initial is called. DontDestroyOnLoad keeps each manager across scene
        // loads.
        GameObject vungle = new GameObject("VungleSDKManager");
        _vungle = vungle.AddComponent<VungleSDKManager>();
        DontDestroyOnLoad(vungle);

        GameObject admob = new GameObject("AdmobSDKManager");
        // The interface fields are filled with the Android implementations.
        _admob = admob.AddComponent<AdMobSDKManagerAndroid>();
        DontDestroyOnLoad(admob);

        GameObject unityAds = new GameObject("UnityAdsManager");
        _unityAds = unityAds.AddComponent<UnityAdsManager>();
        DontDestroyOnLoad(unityAds);

        GameObject umeng = new GameObject("UmengSDKManager");
        _umeng = umeng.AddComponent<UmengSDKManager>();
        DontDestroyOnLoad(umeng);

        GameObject rate = new GameObject("RateManager");
        _rate = rate.AddComponent<RateManagerAndroid>();
        DontDestroyOnLoad(rate);

        GameObject purchasing = new GameObject("PurchasingManager");
        _purchasing = purchasing.AddComponent<PurchasingManager>();
        DontDestroyOnLoad(purchasing);

        GameObject gameCenter = new GameObject("GameCenterManager");
        _gameCenter = gameCenter.AddComponent<GameCenterManager>();
        DontDestroyOnLoad(gameCenter);

        Initial();


        // Invoke finds the method by its name string, so renaming GetServerParams silently stops
        // the parameters from loading.
        Invoke("GetServerParams", 3f);
    }

    private void Initial()
    {
        ItemsData.Initial();
        _vungle.Initial();
        _admob.Initial();
        _unityAds.Initial();

        _umeng.Initial();
        _rate.Initial();
        _purchasing.Initial();
        _gameCenter.Initial();


    }



    /// <summary>
    /// The second argument to GetParam_Int is the fallback. With the fallbacks, mini-program
    /// sharing is off, the banner is on, interstitials show every 3rd call, and every network has
    /// weight 1.
    /// </summary>
    private void GetServerParams()
    {
        verifyMode = false;

        shareMini = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.MiniProgram, 0) == 1;

        showBanner = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.ShowBanner, 1) == 1;

        interCount = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.InterCount, 3);

        // New dictionaries replace the old ones, so calling this again does not make Add throw on
        // a duplicate key.
        interstitialChance = new Dictionary<InterstialAdsType, int>();
        int admobInterChance = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Inter_Admob, 1);
        interstitialChance.Add(InterstialAdsType.Admob, admobInterChance);
        int unityAdsInterChance = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Inter_UnityAds, 1);
        interstitialChance.Add(InterstialAdsType.UnityAds, unityAdsInterChance);
        int vungleInterChance = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Inter_Vungle, 1);
        interstitialChance.Add(InterstialAdsType.Vungle, vungleInterChance);


        videoChance = new Dictionary<VideoAdsType, int>();
        int vungleChance = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Video_Vungle, 1);
        videoChance.Add(VideoAdsType.Vungle, vungleChance);
        int unityAdsChance = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Video_UnityAds, 1);
        videoChance.Add(VideoAdsType.UnityAds, unityAdsChance);
    }

    public bool BannerIsShowing()
    {
        return _admob.isBannerShowing;
    }

    /// <summary>
    /// Always returns 0.
    /// </summary>
    public int GetDisplayType()
    {
        return 0;
    }

    public void ShowRate(Action<bool> callBack)
    {
        _rate.Rate(callBack);
    }

    public void ShowVideoAds(Action<bool> callback, bool showTips = false)
    {
        // Showing is allowed if any video network has a positive weight. Otherwise the callback
        // gets false at once.
        bool canShow = false;

        foreach (var item in videoChance)
        {
            if (item.Value > 0)
            {
                canShow = true;
            }
        }

        if (canShow == false)
        {
            if (callback != null)
            {
                callback(false);
            }
            return;
        }
        bool vungleReady = _vungle.AdsVideoIsAvailable();
        bool unityReady = _unityAds.IsReady(SDKData.UNITY_VIDEO_ZONEID);

        // When both networks are ready, the weights decide. With Vungle 1 and UnityAds 3,
        // Random.Range(0, 4) returns 0 for Vungle and 1 to 3 for UnityAds, a 25%/75% split.
        if (vungleReady && unityReady)
        {
            int i = UnityEngine.Random.Range(0, videoChance[VideoAdsType.Vungle] + videoChance[VideoAdsType.UnityAds]);
            if (i < videoChance[VideoAdsType.Vungle])
            {
                _vungle.PlayVideoAds(callback);
                SDKController.SDKLog("显示广告", "Vungle");
            }
            else
            {
                _unityAds.ShowVideoAds(callback);
                SDKController.SDKLog("显示广告", "UnityAds");
            }
        }
        else
        {
            // When at most one network is ready, the weights are not used. The ready one shows,
            // the other is re-initialised, and if neither is ready the callback gets false.
            if (vungleReady)
            {
                _vungle.PlayVideoAds(callback);
                SDKController.SDKLog("显示广告", "Vungle");
            }
            else
            {
                _vungle.Initial();
            }

            if (unityReady)
            {
                _unityAds.ShowVideoAds(callback);
                SDKController.SDKLog("显示广告", "UnityAds");
            }
            else
            {
                _unityAds.Initial();
            }

            if (!vungleReady && !unityReady && callback != null)
            {
                callback(false);
            }
        }
    }

    public bool NeedToShowRate()
    {
        return _rate.NeedToShowRate();
    }

    public void ShowRateOrInterAd()
    {
        if (_rate.NeedToShowRate())
        {
            // The rating result is ignored here.
            _rate.Rate((bool success) =>
                {
                });
        }
        else
        {
            ShowInterAds();
        }
    }

    public void CheckShowInterAds(Action callback = null)
    {
        // A server value of 0 turns interstitials off. The counter is not advanced in that case.
        if(interCount == 0)
        {
            SDKLog("服务器屏蔽了插屏广告");
            return;
        }
        int i = PlayerPrefs.GetInt("InterTimes", 0);
        // The persisted counter is checked before it is incremented. With interCount 3, the 1st,
        // 4th and 7th calls show. The callback is only passed on when an ad is attempted.
        if (i % interCount == 0)
        {
            ShowInterAds(callback);
        }
        i++;
        PlayerPrefs.SetInt("InterTimes", i);
    }


    public void ShowInterAds(System.Action callBack = null)
    {
        bool canShow = false;

        foreach (var item in interstitialChance)
        {
            if (item.Value > 0)
            {
                canShow = true;
            }
        }

        if (canShow == false)
        {
            return;
        }

        bool admobInterReady = _admob.InterAdsIsReady();
        bool vungleInterReady = _vungle.AdsVideoIsAvailable(1);
        bool unityAdsInterReady = _unityAds.IsReady(SDKData.UNITY_INTER_ZONEID);

        SDKLog("插屏广告加载情况 :" + admobInterReady + "   " + vungleInterReady + "   " + unityAdsInterReady);
        // Each ready network is added once per unit of weight, so a uniform pick is weighted. With
        // Admob 1 and Vungle 2 ready, [A, V, V] gives a 1/3 vs 2/3 split.
        List<InterstialAdsType> list = new List<InterstialAdsType>();
        
        if (admobInterReady)
        {
            for (int i = 0; i < interstitialChance[InterstialAdsType.Admob]; i++)
            {
                list.Add(InterstialAdsType.Admob);
            }
        }
        else
        {
            _admob.LoadInterAd();
        }

        if (vungleInterReady)
        {
            for (int i = 0; i < interstitialChance[InterstialAdsType.Vungle]; i++)
            {
                list.Add(InterstialAdsType.Vungle);
            }
        }
        else
        {
            _vungle.LoadInterAd();
        }

        if (unityAdsInterReady)
        {
            for (int i = 0; i < interstitialChance[InterstialAdsType.UnityAds]; i++)
            {
                list.Add(InterstialAdsType.UnityAds);
            }
        }else
        {
            _unityAds.Initial();
        }

        // When nothing is shown, the callback is never invoked.
        if(list.Count == 0)
        {
            SDKLog("无可用插屏广告");
            return;
        }

        InterstialAdsType type = list[UnityEngine.Random.Range(0, list.Count)];

        SDKLog("显示插屏:" + type);
        if(type == InterstialAdsType.Admob)
        {
            _admob.ShowAd_Inter(callBack);
        }else if(type == InterstialAdsType.Vungle)
        {
            _vungle.PlayInterAd(callBack);
        }else if(type == InterstialAdsType.UnityAds)
        {
            _unityAds.ShowInterAds(callBack);
        }


    }

    public void ShowBannerAd()
    {
        _admob.ShowAd_Banner();
    }

    public void HideBannerAd()
    {
        _admob.CloseAd_Banner();
    }



    public void PurchaseItem(ItemName itemName, Action<bool> callBack)
    {
        // The item name is mapped to its store ID through ItemsData, which Initial loads in Awake.
        _purchasing.OnPurchaseItem(ItemsData.itemsInfo[itemName].itemID, callBack);
    }

    public void Share(Action<bool> callBack, bool shareGame)
    {
        UFSingleton<NewShareSDKManager>.Instance.ShareContentByMenu(callBack, shareGame);
    }

    public void ShareMiniProgram(Action<bool> callBack)
    {
        UFSingleton<NewShareSDKManager>.Instance.ShareWechatMiniProgram(callBack);
    }

    public void ShowLeaderBoard()
    {
        _gameCenter.OpenLeaderBoard();
    }
    public void ReportScore(string leaderBoardID, long score, Action<bool> callBack)
    {
        // The callback reports true right after submitting, without waiting for any result from
        // the leaderboard.
        _gameCenter.SubmitScore(leaderBoardID, score);
        if (callBack != null)
        {
            callBack(true);
        }
    }

    /// <summary>
    /// These direct calls skip the weights and readiness checks and pass no callback.
    /// </summary>
    public void ShowInterAd_UnityAds()
    {
        _unityAds.ShowInterAds(null);
    }


    public void ShowInterAd_Admob()
    {
        _admob.ShowAd_Inter(null);
    }

    public void ShowInterAd_Vungle()
    {
        _vungle.PlayInterAd(null);
    }

    public void ShowVideoAd_Vungle()
    {

        _vungle.PlayVideoAds(null);

    }

    public void ShowVideoAd_UnityAds()
    {
        _unityAds.ShowVideoAds(null);
    }

    public static void SDKLog(string message, string label = "")
    {
        if (SDKData.USE_SDK_LOG)
        {
            // A non-empty label is wrapped in brackets before the message, and the current time is
            // appended. Nothing is logged unless SDKData.USE_SDK_LOG is set.
            if (label != string.Empty)
            {
                label = "【" + label + "】";
            }
            Debug.Log("-----SDK LOG-----: " + label + message + "   " + DateTime.Now);
        }
    }

    /// <summary>
    /// The ad managers call this when an ad starts and RecoverAudio when it ends, so game audio
    /// pauses during ads.
    /// </summary>
    public void TempCloseAudio()
    {
        UFEventCenter.BroadCast(GalveRelEvent.TempStopMusic);
    }

    public void RecoverAudio()
    {
        UFEventCenter.BroadCast(GalveRelEvent.RecoverMusic);
    }
}
