/*
 * Defines a countdown timer that can repeat for a set number of rounds and can carry on after the
 * game is closed. TimerData is the plain state that the manager saves as JSON. UFTimer advances
 * that state from the manager's Update each frame and raises callbacks. startTime, endTime and
 * currentTime count seconds of game time. realStartTime holds the wall-clock moment the current
 * round ends, and Start uses it to resume a timer restored from a save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Wrapper so LitJson can save all timers as one object keyed by timer name.
/// </summary>
public class TimerDataForSave
{
	public Dictionary<string, TimerData> timersDic = new Dictionary<string,TimerData>();
}

public class TimerData
{
	//计时器名称
	public string timerName;
	//是否不保存
	public bool temperary;
	//第一轮
	public bool firstLoop;
	//第一次是否计时
	public bool countFirstTime;
	//是否自动进入下一轮
	public bool autoNextLoop;
	//是否不计时间缩放影响
	public bool ignoreTimeScale;

	//是否运行
	public bool running;
	//循环次数
	public int loopTimes;
	//时长
	public double duration;
	//开始时间点
	public double startTime;
	//结束时间点
	public double endTime;
	//当前运行到的时间点
	public double currentTime;
	//计时速度
	public double timeSpeed;
	//用于离开游戏时计时
	public DateTime realStartTime;
}

public class UFTimer {

    public TimerData data;

    public Action onStart;
    public Action onPause;
    public Action onUpdate;
    public Action onOnceLoop;
    public Action onLoopsOver;

    /// <summary>
    /// Uses the data as loaded, so Start follows whatever firstLoop value was saved.
    /// </summary>
    public UFTimer(TimerData _data)
    {
        data = _data;
    }


    public UFTimer(string _timerName, float _duration, int _loopTimes, bool _temperary, bool _countFirstTime, bool _autoNextLoop,bool _ignoreTimeScale)
    {
        //创建时需要初始化的参数
        //核心参数
        data = new TimerData();
        data.timerName = _timerName;
        data.duration = _duration;
        data.loopTimes = _loopTimes;
        data.temperary = _temperary;
        data.countFirstTime = _countFirstTime;
        data.autoNextLoop = _autoNextLoop;
        data.ignoreTimeScale = _ignoreTimeScale;
        data.firstLoop = true;
    }

    /// <summary>
    /// The duration is the seconds from now until _endTime: an end time 90 s ahead gives 90, and a
    /// past end time gives a negative value. temperary is left false, so the manager saves these
    /// timers.
    /// </summary>
    public UFTimer(string _timerName, DateTime _endTime, int _loopTimes, bool _countFirstTime, bool _autoNextLoop, bool _ignoreTimeScale)
    {
        //创建时需要初始化的参数
        //核心参数
        data = new TimerData();
        data.timerName = _timerName;
        //endtime 与 现在的时间 相差的时间
        TimeSpan ts = _endTime - DateTime.Now;
        data.duration = (float)ts.TotalSeconds;
        data.loopTimes = _loopTimes;
        data.countFirstTime = _countFirstTime;
        data.autoNextLoop = _autoNextLoop;
        data.ignoreTimeScale = _ignoreTimeScale;
        data.firstLoop = true;
    }

    /// <summary>
    /// Seconds left in game time, never below zero.
    /// </summary>
    public float restTime
    {
        get
        {
            return (float)(data.endTime - data.currentTime > 0 ? data.endTime - data.currentTime: 0);
        }
    }

    /// <summary>
    /// Only hours, minutes and seconds are shown, so 93600 s (1 day 2 hours) reads 02:00:00.
    /// </summary>
    public string restTimeInFormat
    {
        get
        {
            TimeSpan ts = TimeSpan.FromSeconds(restTime);
            string hour_min_sec = ts.Hours.ToString("D2") + ":" + ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");
            return hour_min_sec;
        }
    }

    /// <summary>
    /// Fraction of the round already passed: startTime 10, endTime 70 and currentTime 25 give 0.25.
    /// The result is clamped to 0..1.
    /// </summary>
    public float progress
    {
        get
        {
            float ret = (float)((data.currentTime - data.startTime) / (data.endTime - data.startTime));
            ret = Mathf.Clamp01(ret);
            return ret;
        }
    }


    #region method

    //绑定timer实现start,update,finish方法调用类
    public void BindingTimerEvent(Action _onStart, Action _onUpdate, Action _onOnceLoop, Action _onPause = null, Action _onLoopsOver = null)
    {
        // Replaces all five callbacks at once, so optional ones left out become null.
        onStart = _onStart;
        onUpdate = _onUpdate;
        onOnceLoop = _onOnceLoop;
        onPause = _onPause;
        onLoopsOver = _onLoopsOver;
    }

    public void ClearEvent()
    {
        onStart = null;
        onUpdate = null;
        onPause = null;
        onOnceLoop = null;
        onLoopsOver = null;
    }
   
	//开始计时器运行
	public void Start(){
		// On the first call, countFirstTime true starts a full round. Otherwise the first round
		// ends at once, which fires onOnceLoop and, with autoNextLoop, starts the next round.
		// Every later call resumes from the saved wall-clock end.
		if (data.firstLoop) {
			//是不是需要计时总体时间
			if (data.countFirstTime) {
				RestartTimer ();
			} else {
				TimeOver();
			}
			data.firstLoop = false;
		}else{
			//执行所有下一次运算
			ContinueTimer();
		}
	}

    //继续之前的计时器
    private void ContinueTimer()
    {
        // realStartTime is the wall-clock end of the round, so ts is the time still left. A round
        // due to end 30 s from now continues with 30 s of game time. A round that ended while the
        // game was closed fires TimeOver once.
        TimeSpan ts = data.realStartTime - DateTime.Now;
        float restTime = (float)ts.TotalSeconds;

        if (restTime < 0)
        {
            TimeOver();
        }
        else
        {
            data.running = true;
            data.currentTime = Time.time;
            data.endTime = Time.time + restTime;

            if (onStart != null)
            {
                onStart();
            }
        }
    }

	//刷新计时时间
	public void RestartTimer(){
        // Only a count of exactly -1 skips this check. Any other count at or below zero ends the
        // timer: with 2, restarts take it 2→1→0 and the third call stops.
        if (data.loopTimes != -1 && data.loopTimes <= 0)
        {
			if(onLoopsOver!= null){
				onLoopsOver();
			}
			// The manager only queues the name, so the dictionary is not changed while the manager
			// loops over its timers.
			UFTimerManager.Instance.RemoveTimer(data.timerName);
            return;
        }
        Debug.Log(data.duration);
        // Wall-clock end of this round, saved so ContinueTimer can work out the remaining time
        // after a restart of the game.
        data.realStartTime = DateTime.Now.AddSeconds(data.duration);
        data.running = true;
        data.startTime = Time.time;
        data.currentTime = Time.time;
        data.endTime = Time.time + data.duration;
        if (data.loopTimes != -1) data.loopTimes--;

        if (onStart != null)
        {
            onStart();
        }
    }

    //external
    //每帧刷新状态
    public void UpdateTimer()
    {
        if (!data.running)
        {
            return;
        }

        // unscaledDeltaTime keeps counting while Time.timeScale is 0, for example during a pause.
        if (data.ignoreTimeScale)
        {
            data.currentTime += Time.unscaledDeltaTime;
        }else{
			data.currentTime += Time.deltaTime;
		}

        // Time that overshoots endTime in the last frame is dropped, because RestartTimer starts
        // the next round from the current Time.time.
        if (data.currentTime >= data.endTime)
        {
            TimeOver();
        }
        else
        {
            if (onUpdate != null)
            {
                onUpdate();
            }
        }
    }

	//计时结束
	public void TimeOver(){
		// onOnceLoop runs before the next round is set up, so restTime and progress read inside it
		// still describe the round that just ended.
		if (onOnceLoop!=null){
            onOnceLoop();
		}

        if (data.autoNextLoop)
		{
			RestartTimer();
		}
		else
		{
            data.running = false;
		}
	}

	/// <summary>
	/// Moves only the game-time end. realStartTime is unchanged, so a round resumed after a restart
	/// of the game ignores the added seconds. Negative values shorten the round.
	/// </summary>
	public void AddSeconds(float seconds){
        data.endTime+=seconds;
	}


    #endregion
}
