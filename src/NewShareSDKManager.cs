/*
 * Connects ShareSDK to the game's share requests. Awake takes the ShareSDK component on the same
 * object and installs five result handlers. ShareWechatMiniProgram and ShareContentByMenu build a
 * ShareContent and start the share, while ShareWechat only stores the callback. Every share entry
 * point replaces onShareFinishEvent with its callback. OnShareResultHandler calls that callback
 * with true on success and false on any other state. The other handlers only print results. Start
 * rescales the static layout fields from screen width, and GUIButton uses them to place buttons on
 * a grid.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using cn.sharesdk.unity3d;

public class NewShareSDKManager : UFSingleton<NewShareSDKManager>
{
    public ShareSDK shareSDK;

    public event Action<bool> onShareFinishEvent;

    /// <summary>
    /// coef turns screen width into layout sizes: with Screen.width 1080, Start sets the start x
    /// and y to 108, the button size to 216 by 129.6 and interval_x to 43.2.
    /// </summary>
    private static float coef = 0.1f;

    private static float startPos_x = 50;
    private static float startPos_y = 50;
    private static float buttonSize_Width = 100;
    private static float buttonSize_Height = 60;
    private static float interval_x = 20;
    private static float interval_y = 20;

    private static bool TEST = false;
    private static bool HIDE = false;

    private string wechatMiniProgramID = string.Empty;
 
    void Awake()
    {
        // Needs a ShareSDK component on the same GameObject. The handlers are assigned, not added,
        // so they replace any set earlier.
        shareSDK = this.gameObject.GetComponent<ShareSDK>();
        shareSDK.authHandler = OnAuthResultHandler;
        shareSDK.shareHandler = OnShareResultHandler;
        shareSDK.showUserHandler = OnGetUserInfoResultHandler;
        shareSDK.getFriendsHandler = OnGetFriendsResultHandler;
        shareSDK.followFriendHandler = OnFollowFriendResultHandler;
    }

    // Use this for initialization
    void Start()
    {
        startPos_x = Screen.width * 1 * coef;
        startPos_y = Screen.width * 1 * coef;
        buttonSize_Width = Screen.width * 2 * coef;
        buttonSize_Height = Screen.width * 1.2f * coef;
        interval_x = Screen.width * 0.4f * coef;
        interval_x = Screen.width * 0.4f * coef;
    }

    static bool GUIButton(int y, int x, string text)
    {
        // Cell (y, x) starts at start + (interval + size) * index on each axis. With the initial
        // values, row 0 column 1 starts at x = 50 + (20 + 100) * 1 = 170 and y = 50.
        return GUI.Button(new Rect(startPos_x + (interval_x + buttonSize_Width) * x,
            startPos_y + (interval_y + buttonSize_Height) * y, buttonSize_Width, buttonSize_Height), text);
    }

    /// <summary>
    /// 分享微信小程序
    /// </summary>
    public void ShareWechatMiniProgram(Action<bool> callback)
    {
        SDKController.SDKLog("-分享小程序-",SDKName.ShareSDK);
        
        // Assigning with = drops every earlier subscriber, including ones added with +=, so only
        // the latest caller gets the result.
        onShareFinishEvent = callback;

        ShareContent s = new ShareContent();

        string shareText = UFSingleton<GameData>.Instance.GetRandomStartGameTips();
        
        s.SetTitle(shareText);
        s.SetText(shareText);
        s.SetUrl(SDKData.MINI_PROGRAM_URL);
        s.SetMiniProgramPath("pages/index/index");
        s.SetThumbImageUrl("http://share.example/gameshare/BeerKing/ShareImageTiny.png");
        s.SetMiniProgramHdThumbImage("http://share.example/gameshare/BeerKing/ShareImage.png");
        s.SetMiniProgramUserName(SDKData.MINI_PROGRAM_ID);
        s.SetMiniProgramWithShareTicket(false);
        s.SetMiniProgramType(0);
        s.SetShareType(11);

        // The mini program content goes in as WeChat-specific customization of an outer
        // ShareContent, and that outer content is what gets shared to WeChat.
        ShareContent sc = new ShareContent();
        sc.SetShareContentCustomize(PlatformType.WeChat, s);

        shareSDK.ShareContent(PlatformType.WeChat, sc);
    }

    /// <summary>
    /// 微信分享
    /// </summary>
    public void ShareWechat(Action<bool> callback)
    {
        // Only registers the callback and starts no share, so the callback runs only when a result
        // from some other share arrives.
        onShareFinishEvent = callback;
    }

    /// <summary>
    /// 菜单分享
    /// </summary>
    public void ShareContentByMenu(Action<bool> callback,bool shareGame)
    {
        SDKController.SDKLog("菜单分享",SDKName.ShareSDK);

        onShareFinishEvent = callback;

        
        string path = string.Empty;
        // With shareGame, a bundled image is copied once into persistentDataPath and reused
        // afterward. Otherwise the screenshot file is expected at its path already, because this
        // method does not create it.
        if (shareGame)
        {
            //图片路径

            //初始化图片
            path = Application.persistentDataPath + "/" + SDKData.SHARE_IMAGE_NAME;

            if (!System.IO.File.Exists(path))
            {
                string imageName = string.Empty;
                try
                {
                    // The Resources name is the file name up to its first dot, so "Share.png"
                    // gives "Share". Without a dot, IndexOf returns -1, Substring throws, the
                    // error is logged and imageName stays empty.
                    imageName = SDKData.SHARE_IMAGE_NAME.Substring(0,SDKData.SHARE_IMAGE_NAME.IndexOf("."));
                }
                catch 
                {
                    Debug.LogError("错误的图片名=> " + SDKData.SHARE_IMAGE_NAME + "请在SDKData中重新设置");
                }
                
                Texture2D image = Resources.Load(imageName) as Texture2D;
                System.IO.File.WriteAllBytes(path, image.EncodeToPNG());
            }
            
            Debug.Log(path);
        }
        else
        {
            //初始化图片
            path = Application.persistentDataPath + "/" + SDKData.SHARE_SCREEN_SHOT_NAME;
        }

        ShareContent s = new ShareContent();
        // The hidden platforms are passed as their enum values converted to strings.
        string[] hidePlatforms = new string[] {((int)PlatformType.QQ).ToString(),((int)PlatformType.Facebook).ToString(),((int)PlatformType.TencentWeibo).ToString()};
        s.SetHidePlatforms(hidePlatforms);

        var str = UFSingleton<GameData>.Instance.GetRandomStartGameTips();
        s.SetText(str);
        s.SetImagePath(path);
        s.SetTitle(str);
        s.SetTitleUrl(SDKData.APP_URL_ANDROID);
        s.SetSite("");
        s.SetSiteUrl(SDKData.APP_URL_ANDROID);
        s.SetUrl(SDKData.APP_URL_ANDROID);
        s.SetComment("");
        s.SetShareType(4);

        // Opens the platform chooser. The chosen platform's result comes back through
        // OnShareResultHandler, which reports to the stored callback.
        shareSDK.ShowPlatformList(null, s, 100, 100);
    }

    #region 授权回调

    void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            if (null != result && result.Count > 0)
            {
                print("authorize success !" + "Platform :" + type + "result:" + MiniJSON.jsonEncode(result));
            }
            else
            {
                print("authorize success !" + "Platform :" + type);
            }
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    #endregion

    #region 获取用户资料回调

    void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get user info result :");
            print(MiniJSON.jsonEncode(result));

            print("AuthInfo:" + MiniJSON.jsonEncode(shareSDK.GetAuthInfo(PlatformType.QQ)));

            print("Get userInfo success !Platform :" + type);
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    #endregion

    #region 分享结果回调

    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Fail and Cancel both report false. The callback is not cleared, so any later share
        // result calls it again.
        if (state == ResponseState.Success)
        {
            if (onShareFinishEvent != null)
            {
                onShareFinishEvent(true);
            }
        }
        else
        {
            if (onShareFinishEvent != null)
            {
                onShareFinishEvent(false);
            }
        }

        // Logging happens after the callback, and a Cancel is not logged here.
        if (state == ResponseState.Success)
        {
            print("share successfully - share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
    }

    #endregion

    #region 好友列表

    void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get friend list result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    #endregion

    #region 关注好友

    void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("Follow friend successfully !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    #endregion
}
