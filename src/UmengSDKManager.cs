using UnityEngine;
using Umeng;
using Umeng.GA;


public class UmengSDKManager : MonoBehaviour, ISDKManager
{
    public string curActivePage = string.Empty;

    //初始化SDK，在Awake中调用
    public void Initial()
    {
        UmengSDKInit();

        CheckFirstLaunch();
    }

    private void CheckFirstLaunch()
    {

    }

    /// <summary>
    /// 初始化Umeng
    /// </summary>
    private void UmengSDKInit()
    {


        #if UNITY_IOS

        Analytics.StartWithAppKeyAndChannelId(SDKData.UMENG_KEY_IOS, "App Store");

        #elif UNITY_ANDROID

        Analytics.StartWithAppKeyAndChannelId(SDKData.UMENG_KEY_ANDROID, "Google Play");

		#endif

    }

    public void OnOpenNewPage(string newPageName)
    {
        if (newPageName == curActivePage)
        {
            return;
        }

        Debug.Log("结束：" + curActivePage + "  开始:" + newPageName);
        if (curActivePage != string.Empty)
        {
            PageEnd(curActivePage);
        }
        curActivePage = newPageName;
        PageBegin(curActivePage);
    }

    #region SDK相关接口

    //玩家充值回调
    public void UmengSDK_Pay(double cash, double diamonds)
    {
        GA.Pay(cash, GA.PaySource.AppStore, diamonds);
    }

    //玩家充值回调
    public void UmengSDK_Pay(double cash, string productID, int amount, double price)
    {
        GA.Pay(cash, GA.PaySource.GooglePlay, productID, amount, price);
    }

    //玩家购买道具回调
    public void UmengSDK_Buy(string itemName, int number, double price)
    {
        GA.Buy(itemName, number, price);
    }

    //玩家使用道具回调
    public void UseItems(string itemName, int number, double price)
    {
        GA.Use(itemName, number, price);
    }

    //玩家升级回调
    public void OnPlayerLevel(int newLevel)
    {
        GA.SetUserLevel(newLevel);
    }

    //玩家开始关卡回调
    public void StartLevel(string levelName)
    {
        GA.StartLevel(levelName);
    }

    //玩家完成关卡回调
    public void FinishLevel(string levelName)
    {
        GA.FinishLevel(levelName);
    }

    //玩家失败回调
    public void FailLevel(string levelName)
    {
        GA.FailLevel(levelName);
    }


    /// <summary>
    /// 收集玩家每个页面的停留时间
    /// </summary>
    /// <param name="pageName"></param>
    public void PageBegin(string pageName)
    {
        Analytics.PageBegin(pageName);
    }
    public void PageEnd(string pageName)
    {
        Analytics.PageEnd(pageName);
    }

    /// <summary>
    /// 收集玩家几个关键选项的选择次数
    /// </summary>
    /// <param name="eventId"></param>
    public void EventCount(string eventId)
    {
        Analytics.Event(eventId);
    }

    public void EventCount(string eventId, string label)
    {
        Analytics.Event(eventId, label);
    }

    public void BonusCount(int amount, GA.BonusSource source)
    {
        GA.Bonus(amount, source);
    }

    #endregion
}
