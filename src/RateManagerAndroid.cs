/*
 * Decides whether to prompt for a rating and opens the rating dialog, keeping its state in
 * PlayerPrefs. AlreadyRate is stored as 0 or 1 under a fixed key. Prompt counts are stored under a
 * key built from today's date, so a new day starts a fresh count. Rate adds one to today's count,
 * stores the callback and calls the Java rating helper. OnRateFinished reports true and marks the
 * app as rated.
 */
using System;
using UnityEngine;

public class RateManagerAndroid : MonoBehaviour, IRateManager
{
    public event Action<bool>   onRateEvent;
    
    public bool 				AlreadyRate				{
        get
        {
            return PlayerPrefs.GetInt("ZSAlreadyRate", 0) == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("ZSAlreadyRate", 1);
            }
            else
            {
                PlayerPrefs.SetInt("ZSAlreadyRate", 0);
            }
        }
    }

    public void Initial()
    {
        
    }
    
    /// <summary>
    /// 是否需要提示前去评价
    /// </summary>
    public bool NeedToShowRate()
    {
        if (AlreadyRate)
        {
            return false;
        }

        DateTime date = System.DateTime.Today;	
        // The key appends DateTime.Today's string form, which follows the device culture. If
        // SHOW_RATE_TIME_EVERYDAY is 2, the first two checks of a day return true, as long as
        // OnShowRate has not yet raised the count to 2.
        var times = PlayerPrefs.GetInt("ShowRateTimes"+date, 0);
        if (times < SDKData.SHOW_RATE_TIME_EVERYDAY)
        {
            return true;
        }
        return false;
    }

    public void OnShowRate()
    {
        DateTime date = System.DateTime.Today;	
        var times = PlayerPrefs.GetInt("ShowRateTimes"+date, 0);
        PlayerPrefs.SetInt("ShowRateTimes"+date, times + 1);
    }
    
    /// <summary>
    /// 去评价
    /// </summary>
    public void Rate(Action<bool> callback)
    {
        onRateEvent = callback;
        // The count is raised before the dialog opens, so each call to Rate uses up one of today's
        // prompts whatever the user does.
        OnShowRate();
        
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject javaRateus = new AndroidJavaObject("com.zalvinia.rateus.JavaRateus");
        javaRateus.CallStatic("app_launched", jo);
    }
    
    /// <summary>
    /// 统一回调接口
    /// </summary>
    public void OnRateFinished(string str)
    {
        // The string argument is ignored; any call counts as a successful rating and stops future
        // prompts.
        if (onRateEvent != null)
        {
            onRateEvent(true);
        }
        
        AlreadyRate = true;
    }
}
