/*
 * Owns every named timer, ticks them each frame, and saves the non-temporary ones to PlayerPrefs
 * as JSON when destroyed. Awake restores saved timers before any CreateTimer call can run. The
 * date-based CreateTimer then gives a new timer the saved data stored under its name. Removals are
 * queued and applied after each frame's update pass, because timers ask to be removed while the
 * dictionary is being looped over.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class UFTimerManager : UFSingleton<UFTimerManager>
{
    #region field
    /// <summary>
    /// Number of registered timers at the start of the last Update, public so it shows in the
    /// inspector.
    /// </summary>
    public int timerNum = 0;
    private const string TIMERS_DATA_SAVE_STRING = "UFTimersData";

    private Dictionary<string, UFTimer> timerList = new Dictionary<string, UFTimer>();
    /// <summary>
    /// Names queued by RemoveTimer. A name queued twice is removed twice, and Dictionary.Remove
    /// returns false the second time without throwing.
    /// </summary>
    public List<string> toRemovedList = new List<string>();
    private TimerDataForSave timersData;
    #endregion

    #region build in method
    void Awake()
    {
        Initial();
    }
    #endregion
    #region method

    #region public method
    public UFTimer CreateTimer(string timerName, float duration, int _loopTimes = -1, bool temperary = false, bool _countFirstTime = false, bool _autoNextLoop = false, bool _ignoreTimeScale = true)
    {
        UFTimer uftimer = new UFTimer(timerName, duration, _loopTimes, temperary, _countFirstTime, _autoNextLoop, _ignoreTimeScale);
        // When the name is already registered, the new timer is returned but not added, so Update
        // keeps ticking the one registered first.
        CancelRemoval(timerName);
        if (!timerList.ContainsKey(timerName))
        {
            timerList.Add(timerName, uftimer);
        }
        return uftimer;
    }

    public UFTimer CreateTimer(string timerName, DateTime _dateTime, int _loopTimes = -1 , bool _countFirstTime = false, bool _autoNextLoop = false, bool _ignoreTimeScale = true)
    {
        UFTimer uftimer = new UFTimer(timerName, _dateTime, _loopTimes, _countFirstTime, _autoNextLoop, _ignoreTimeScale);
        // Saved data is handed over once per name and then dropped from the saved set, so a second
        // call with the same name starts from fresh data. The handed-over object is the same
        // TimerData that the timer restored under that name in Initial uses.
        if (timersData.timersDic.ContainsKey(uftimer.data.timerName))
        {
            uftimer.data = timersData.timersDic[uftimer.data.timerName];
            timersData.timersDic.Remove(uftimer.data.timerName);
        }
        CancelRemoval(timerName);
        if (!timerList.ContainsKey(timerName))
        {
            timerList.Add(timerName, uftimer);
        }
        return uftimer;
    }
    /// <summary>
    /// Unknown names are ignored. Removal takes effect at the end of the next Update.
    /// </summary>
    public void RemoveTimer(string timerName)
    {
        if (timerList.ContainsKey(timerName))
        {
            toRemovedList.Add(timerName);
        }
    }
    /// <summary>
    /// A timer removed earlier in the frame gives way at once to a new one of the same name.
    /// </summary>
    private void CancelRemoval(string timerName)
    {
        if (toRemovedList.RemoveAll(name => name == timerName) > 0)
        {
            timerList.Remove(timerName);
        }
    }
    public void RestartTimer(string timerName)
    {
        UFTimer timer = null;
        if (timerList.TryGetValue(timerName,out timer))
        {
            timer.RestartTimer();
        }else{
			Debug.LogError("指定的计时器不存在:"+timerName);
		}
    }
    public UFTimer GetTimer(string timerName)
    {
        UFTimer timer = null;
        if (timerList.TryGetValue(timerName,out timer))
        {
            return timer;
        }
        return null;
    }
    //延长time秒数
    public void AddSecondsToTimer(string timerName, float seconds)
    {
        UFTimer timer = null;
        if( timerList.TryGetValue(timerName,out timer))
        {
            timer.AddSeconds(seconds);
        }
    }
    #endregion

    #region Loop
    void Update()
    {
		timerNum=timerList.Count;
        foreach (UFTimer timer in timerList.Values)
        {
            timer.UpdateTimer();
        }
        // Applied after the foreach, because removing from timerList during enumeration throws
        // InvalidOperationException.
        if (toRemovedList.Count != 0)
        {
            for (int i = 0; i < toRemovedList.Count; i++)
            {
                timerList.Remove(toRemovedList[i]);
            }
            toRemovedList.Clear();
        }
    }
    #endregion

    #region others
    //save data before quit

    private void SaveTimersData()
    {
        // Built fresh from the live timers, so removed and temporary timers are left out of the
        // save.
        TimerDataForSave timersDataForSaveTemp = new TimerDataForSave();
        foreach( KeyValuePair<string, UFTimer> pair in timerList)
        {
            //do not save temperary timer
            if (pair.Value.data.temperary)
            {
                continue;
            }
            timersDataForSaveTemp.timersDic.Add(pair.Key, pair.Value.data);
            Debug.Log("保存计时器:"+pair.Key);
        }

        string saveStr = JsonMapper.ToJson(timersDataForSaveTemp);
		// The whole set is written under one key, replacing the previous save.
		PlayerPrefs.SetString(TIMERS_DATA_SAVE_STRING, saveStr);
		PlayerPrefs.Save();
    }

    private void Initial()
    {
		string readStr = PlayerPrefs.GetString(TIMERS_DATA_SAVE_STRING, String.Empty); 
        timersData = JsonMapper.ToObject<TimerDataForSave>(readStr);
        // If parsing gives null, an empty set is used, so the loop below and the date-based
        // CreateTimer always have a dictionary.
        if (timersData == null)
        {
            timersData = new TimerDataForSave();
        }
        //read that data
        foreach (KeyValuePair<string, TimerData> pair in timersData.timersDic)
        {
            UFTimer uftimer = new UFTimer(pair.Value);
            // Restored timers are registered with their saved fields as they are. One saved with
            // running true is ticked from the next Update without calling Start, going on from its
            // saved currentTime.
            timerList.Add(uftimer.data.timerName, uftimer);
            Debug.Log("读取计时器:" + pair.Key);
        }
    }

    #endregion
    #region Dispose Method
    //相当于析构函数
    void OnDestroy()
    {
        // Saving happens only here, so timers carry over only when this object is destroyed
        // normally, such as on scene unload or application quit.
        SaveTimersData();
    }
    #endregion
    #endregion
}
