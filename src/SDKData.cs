/*
 * Holds static keys, placement and zone IDs, store links, share paths and switches read by the SDK
 * managers and SDKController. Values are fixed at build time except the computed properties.
 */
using UnityEngine;

public class SDKData
{
    #region ios成功后的参数设置
    public const string UNITY_KEY_ANDROID = "YOUR_UNITY_GAME_ID";
    public const string ZALVINIA_KEY = "YOUR_APP_KEY";
    #endregion

    /// <summary>
    /// Order matters: index 0 is the rewarded video placement and index 1 the interstitial, as
    /// VungleSDKManager indexes them.
    /// </summary>
    public static string[] placementsID = new string[] { "YOUR_VIDEO_PLACEMENT_ID", "YOUR_INTER_PLACEMENT_ID" };

    public static bool DEFAULT_SHOW_BANNER = false;
    public static int DEFAULT_INTER_COUNT = 2;
    /// <summary>
    /// Gates all output from SDKController.SDKLog.
    /// </summary>
    public static bool USE_SDK_LOG = true;
    public static bool BANNER_AUTO_HIDE_AT_FIRST = true;
    public static bool BANNER_AT_TOP = false;
    public static int SHOW_RATE_TIME_EVERYDAY = 1;
    public static float INTER_FAILED_LOAD_TIME = 300f;

    public static string APP_PACKAGE_NAME = "com.zalvinia.beerking";
    public static string APP_URL_IOS = "https://itunes.apple.com/us/app/idYOUR_APP_ID?l=zh&ls=1&mt=8";
    /// <summary>
    /// Rebuilt from APP_PACKAGE_NAME on each read, so changing the package name updates the link.
    /// </summary>
    public static string APP_URL_ANDROID
    {
        get
        {
            return "https://play.google.com/store/apps/details?id=" + APP_PACKAGE_NAME;
        }
    }

    /// <summary>
    /// Zone IDs passed to Advertisement.IsReady and Show for the rewarded and interstitial ads.
    /// </summary>
    public static string UNITY_VIDEO_ZONEID = "rewardedVideo";
    public static string UNITY_INTER_ZONEID = "video";
    public static string LEADERBOARD_ID = "com.zalvinia.beerking.rank";

    public static string VUNGLE_KEY_IOS = "YOUR_VUNGLE_APP_ID_IOS";
    public static string VUNGLE_KEY_ANDROID = "YOUR_VUNGLE_APP_ID_ANDROID";

    public static string ADMOB_BANNER_KEY = "YOUR_ADMOB_BANNER_UNIT_ID";
    public static string ADMOB_INTER_KEY = "YOUR_ADMOB_INTER_UNIT_ID";

    public static string UMENG_KEY_IOS = "YOUR_UMENG_APP_KEY_IOS";
    public static string UMENG_KEY_ANDROID = "YOUR_UMENG_APP_KEY_ANDROID";


    public static string MINI_PROGRAM_ID = "YOUR_MINI_PROGRAM_ID";
    public static string MINI_PROGRAM_URL = string.Empty;

    public static string SHARE_IMAGE_NAME = "ShareImage.png";
    /// <summary>
    /// Built from Application.persistentDataPath on each access, so it resolves at runtime rather
    /// than in a static initializer.
    /// </summary>
    public static string MINI_PROGRAM_IMAGE_PATH
    {
        get
        {
            return Application.persistentDataPath + "/ShareImageTiny.png";
        }
    }
    public static string MINI_PROGRAM_IMAGE_HD_PATH
    {
        get
        {
            return Application.persistentDataPath + "/ShareImage.png";
        }
    }
    public static string SHARE_SCREEN_SHOT_NAME = "ScreenShotForShare.png";
}
