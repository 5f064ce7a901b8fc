/*
 * Holds the game's shared data and saved progress as a singleton: background sprites, beer
 * definitions, tip strings and tuning constants. On Awake it subscribes to the event center for
 * beer selection, unlocks, game start and restart. It then sorts the beer list and loads the tip
 * text from Resources. OnDestroy removes those listeners and flushes PlayerPrefs. Lock states and
 * the best score are kept under PlayerPrefs keys. Unlocking a beer with broadcast raises
 * BeerUnlock, and the handler for that event here may then unlock Beer7. Starting or restarting a
 * game picks a new background and broadcasts BGChange.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UF;
using UnityEngine.UI;

using System;

/// <summary>
/// Inspector-editable definition of one beer; order sets its position after Initial sorts the list,
/// and degreeMin/degreeMax bound the random degree ResetBeerDegree assigns.
/// </summary>
[Serializable]
public class BeerUnitData {
	public int order;
	public BeerType type;
	public Sprite sprite;
	public float degree;
	public float degreeMin;
	public float degreeMax;
	public string name;
	public BeerUnlockType unlockType;
}

public class GameEndArgs {
	public int score;
	public int miss;
	public bool bestScore;
}

public class GameData : UFSingleton<GameData> {
	public Sprite[] UIBGs;
	public Sprite[] gameBGs;
	/// <summary>
	/// One shared index for both UIBGs and gameBGs, so a UI background and a game background are
	/// always chosen at the same position.
	/// </summary>
	int curBGIndex = 0;
	public Sprite curUIBG {get{return UIBGs[curBGIndex];}}
	public Sprite curGameBG {get{return gameBGs[curBGIndex];}}
	public void SetRandomBG(){
		// The integer Random.Range excludes its upper bound, so only index 0 or 1 is ever picked,
		// whatever the array lengths.
		curBGIndex = UnityEngine.Random.Range(0,2);
		UFEventCenter.BroadCast(GalveRelEvent.BGChange);
	}
	public Sprite[] purchaseBtn_ZH;
	public Sprite[] purchaseBtn_EN;
    public Sprite shareImage;

	/// <summary>
	/// Set only through the SelectBeer event handler.
	/// </summary>
	public BeerUnitData selectedBeer{get;private set;}

	public static float BLUR_GRADIENT_SPEED = 0.8f;
	public static float BLUR_SPEED = 1f;
	public static int BLUR_LEVEL_MIN = 0;
	public static int BLUR_LEVEL_MAX = 15;
	public static float BLUR_RADIUS_MIN = 0.0f;
	public static float BLUR_RADIUS_MAX = 1f;
	public static float BLUR_STRENGTH = 0.4f;
	public static float MISS_ADDED_PROGRESS = 1f;
	public static float DRUNK_SPEED = 2.5f;
	public static float DRUNKINESS_MAX = 10f;
	public static float HAND_SPEED = 2.5f;
	public static float TIPS_STAY_TIME = 3f;
	public static float BG_SHAKE_SPEED = 1.15f;
	public static float HAND_SHAKE_SPEED = 1.3f;

	public List<BeerUnitData> beerDataList;
	public string[] gameTips;
	public string[] startGameTips;

    #region 生命周期
	private void Awake(){
		UFEventCenter.AddListener<BeerUnitData>(GalveRelEvent.SelectBeer,BeerSelectHandler);
		UFEventCenter.AddListener(GalveRelEvent.BeerUnlock,BeerUnlockHandler);
		UFEventCenter.AddListener(GalveRelEvent.GameStart,GameStartHandler);
		UFEventCenter.AddListener(GalveRelEvent.GameRestart,GameRestartHandler);
		// Initial runs before CheckFirstTime, so the list is sorted and the tips are loaded before
		// any later call reads them.
		Initial();
		CheckFirstTime();
	}
	private void OnDestroy(){
		UFEventCenter.RemoveListener<BeerUnitData>(GalveRelEvent.SelectBeer,BeerSelectHandler);
		UFEventCenter.RemoveListener(GalveRelEvent.BeerUnlock,BeerUnlockHandler);
		UFEventCenter.RemoveListener(GalveRelEvent.GameStart,GameStartHandler);
		UFEventCenter.RemoveListener(GalveRelEvent.GameRestart,GameRestartHandler);
		// Flushes pending writes such as the best score, which SetBestScore stores without calling
		// Save itself.
		PlayerPrefs.Save();
	}
    #endregion


	/// <summary>
	/// 测试代码
	/// </summary>
	private void Update(){
		if(Input.GetKeyDown(KeyCode.T)){
			UnlockBeer(BeerType.Beer7,true);
		}
		
		if (Input.GetKeyDown(KeyCode.L)){
			var t2 = UFTimerManager.Instance.CreateTimer("timer2", 20, 1, false, true, true, false);
			t2.Start();
		}
	}

	void Initial(){
		//beer data 初始化
		beerDataList = beerDataList.OrderBy(p=>p.order).ToList();
		//游戏tips
		TextAsset ta = Resources.Load<TextAsset>("GameTips");
		// One tip per line; blank lines are dropped, and if nothing is left, GetRandomGameTips
		// returns an empty string.
		gameTips = ta.text.Split(new string[]{"\n"},StringSplitOptions.RemoveEmptyEntries);
		//游戏开始tips
		TextAsset ta2 = Resources.Load<TextAsset>("StartGameTips");
		startGameTips = ta2.text.Split(new string[]{"\n"},StringSplitOptions.RemoveEmptyEntries);
	}


	/// <summary>
	/// 检查是否为首次启动游戏
	/// </summary>
	void CheckFirstTime(){
		var firstTime = PlayerPrefs.GetInt("FirstLaunch",0);
		if(firstTime == 0){
			PlayerPrefs.SetInt("FirstLaunch",1);
		}
	}

	public void ResetBeerDegree(){
		var locked = beerDataList.Last();
		// A roll between degreeMin 4 and degreeMax 6, for example 5.27, is rounded to one decimal
		// and becomes 5.3.
		locked.degree = UnityEngine.Random.Range(locked.degreeMin,locked.degreeMax);
		locked.degree = (float)Math.Round(locked.degree,1);
	}

	public string GetRandomGameTips(){
		if(gameTips == null || gameTips.Length == 0) return string.Empty;
		return gameTips[UnityEngine.Random.Range(0,gameTips.Length)];
	}
	public string GetRandomStartGameTips(){
		if(startGameTips == null || startGameTips.Length == 0) return string.Empty;
		return startGameTips[UnityEngine.Random.Range(0,startGameTips.Length)];
	}

	/// <summary>
	/// Returns true when the beer is locked. Beers marked Unlocked always count as unlocked. Other
	/// beers stay locked until their key "BeerLockState"+name holds 1; the key defaults to 0.
	/// </summary>
	public bool GetBeerLockState(BeerType beerType){
		foreach(var bd in beerDataList){
			if(bd.type == beerType && bd.unlockType == BeerUnlockType.Unlocked){
				return false;
			}
		}
		var isLocked = PlayerPrefs.GetInt("BeerLockState"+beerType.ToString(),0) == 0;
		return isLocked;
	}
	public void UnlockBeer(BeerType beerType,bool broadCast = false){
		// Saved at once so the unlock persists even if the app is closed before OnDestroy.
		PlayerPrefs.SetInt("BeerLockState"+beerType.ToString(),1);
		PlayerPrefs.Save();
		if(broadCast){
			UFEventCenter.BroadCast(GalveRelEvent.BeerUnlock);
		}
	}


	void GameStartHandler(){
		SetRandomBG();
	}
	void GameRestartHandler(){
		SetRandomBG();
	}
	void BeerSelectHandler(BeerUnitData data){
		selectedBeer = data;
	}
	/// <summary>
	/// 解锁隐藏款 牛啤5
	/// </summary>
	void BeerUnlockHandler(){
		// Leaves early if Beer7 is already unlocked. condition stays true only when every other
		// BeerType is unlocked.
		if(!GetBeerLockState(BeerType.Beer7)) return;
		var condition = true;
		foreach(BeerType bType in Enum.GetValues(typeof(BeerType))){
			if(bType == BeerType.Beer7){
				continue;
			}else{
				var isLocked = GetBeerLockState(bType);
				if(isLocked) condition = false;
			}
		}
		if(condition){
			// No broadcast here, so unlocking Beer7 does not run this handler again.
			UnlockBeer(BeerType.Beer7);
		}
	}
	public Sprite GetPurchaseBtnSprite(ItemName itemName){
		Sprite[] arr = null;
		if(UFLocalization.Instance.IsChinese()){
			arr = purchaseBtn_ZH;
		}else{
			arr = purchaseBtn_EN;
		}
		Sprite sp = null;
		// Item1, Item2 and Item3 use sprite 0, Item4 and Item5 use sprite 1, Item6 uses sprite 2;
		// any other item gets null.
		if(itemName == ItemName.Item1 || itemName == ItemName.Item2 || itemName == ItemName.Item3){
			sp = arr[0];
		}else if (itemName == ItemName.Item4 || itemName == ItemName.Item5){
			sp = arr[1];
		}else if(itemName == ItemName.Item6){
			sp = arr[2];
		}
		return sp;
	}

	public int GetBestScore(){
		var bestScore = PlayerPrefs.GetInt("BestScore",0);
		return bestScore;
	}
	public void SetBestScore(int score){
		var bestScore = GetBestScore();
		// Only a strictly higher score is stored; with a best of 12, a score of 12 changes
		// nothing.
		if(score <= bestScore) return;
		PlayerPrefs.SetInt("BestScore",score);
	}

}
