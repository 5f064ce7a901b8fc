// Playing: each test through the loaded game scene, as the example program runs it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Steps of play shared by PlayingTests and BeerTests.</summary>
static class Bar
{
    /// <summary>
    /// The path prefix of the shown menu form; callers append a child name.
    /// </summary>
    public const string Menu = "RootCanvas/Normal/MenuForm(Clone)/";

    /// <summary>
    /// Looked up on each read, so it finds the Player of the current scene after a reload.
    /// </summary>
    public static Player Hand { get { return UnityEngine.Object.FindObjectOfType<Player>(); } }
    public static GameData Data { get { return UFSingleton<GameData>.Instance; } }

    /// <summary>
    /// Invokes onClick directly, without pointer input. The object at the path must have a Button.
    /// </summary>
    public static void Click(string path) { TestHost.Find(path).GetComponent<Button>().onClick.Invoke(); }

    public static string Text(string path) { return TestHost.Find(path).GetComponent<Text>().text; }

    /// <summary>Loads the game and waits for the online parameter fetch to answer, as it does well
    /// within the game's first 3 s.</summary>
    public static void Launch() { TestHost.Fetched(TestHost.LoadGame()[0].GetComponent<DGParamManager>()); }

    /// <summary>Launches the game and taps Start.</summary>
    public static void StartRound()
    {
        Launch();
        TestHost.Seconds(1);
        Click(Menu + "StartButton");
        TestHost.Frames(1);
    }

    /// <summary>Drags the hand onto the bottle and lets go (example/round.txt).</summary>
    public static void Grab()
    {
        EngineHost.SetPointer(new Vector2(540, 960), true);
        TestHost.Frames(1);
        EngineHost.SetPointer(new Vector2(300, 1045), true);
        TestHost.Seconds(0.4f);
        EngineHost.SetPointer(new Vector2(300, 1045), false);
        TestHost.Seconds(0.2f);
    }

    /// <summary>A tap with the hand away from the bottle, then the miss cool-down.</summary>
    public static void Miss()
    {
        EngineHost.SetPointer(new Vector2(540, 960), true);
        TestHost.Frames(1);
        EngineHost.SetPointer(new Vector2(540, 960), false);
        TestHost.Seconds(1);
    }

    public static BeerUnit[] OpenBeers()
    {
        // Units come in the child order of the form's Content, so index i is the unit for beer i +
        // 1, as units[3] buying beer4 shows.
        Click(Menu + "BeerButton");
        Transform content = TestHost.Find("RootCanvas/Popup/BeerSelectForm(Clone)/Content").transform;
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<BeerUnit>()).ToArray();
    }
}

/// <summary>
/// Each fact launches the game scene and checks one part of play through scene objects, logged
/// lines, and the save files under SaveDir.
/// </summary>
public class PlayingTests : TestHost
{
    [Fact]
    public void LaunchOpensMenuAndStartsManagers()
    {
        Bar.Launch();
        // Waits until game time reaches 2.9 s, whatever Launch used up, then 0.2 s more. No
        // interstitial is counted just before 3 s, and two are counted just after.
        Seconds(2.9f - Time.time);
        SDKController sdk = Singleton<SDKController>.Instance;
        Assert.Equal(0, sdk.interCount);
        Seconds(0.2f);
        Assert.Equal(2, sdk.interCount);
        Assert.True(Find(Bar.Menu).activeSelf);
        GameObject logo = Find("RootCanvas/Fixed/LogoForm(Clone)");
        Assert.True(logo.activeSelf);
        Assert.Equal(1f, logo.GetComponent<CanvasGroup>().alpha);
        // Only the GameLose and OnClick clips are cached at launch, and the seven beers carry
        // orders 0 to 6.
        Assert.Equal(new[] { "GameLose", "OnClick" }, UFSingleton<AudioManager>.Instance.allAudios.Keys.OrderBy(k => k));
        Assert.Equal(Enumerable.Range(0, 7), Bar.Data.beerDataList.Select(b => b.order));
        Assert.NotEmpty(Bar.Data.gameTips);
        Assert.Equal("Start", UFLocalization.Instance.GetLocalizationText("Start"));
        foreach (string manager in new[] { "VungleSDKManager", "AdmobSDKManager", "UnityAdsManager", "UmengSDKManager", "RateManager" })
            Assert.NotNull(Find(manager));
        // Item1 maps to the item id beer2.
        Assert.Equal("beer2", ItemsData.itemsInfo[ItemName.Item1].itemID);
    }

    [Fact]
    public void StartButtonResetsThePlayerAndShowsABackground()
    {
        Bar.Launch();
        Seconds(1);
        Player hand = Bar.Hand;
        // Sets miss progress and drunkenness away from zero, so that Start's reset can be seen.
        hand.SetMissProgress(2);
        hand.SetDrunkiness(4);
        GameObject oldBottle = GameObject.FindGameObjectsWithTag("Bottle").Single();
        Bar.Click(Bar.Menu + "StartButton");
        Frames(1);
        Assert.False(Find(Bar.Menu).activeSelf);
        Assert.Equal(0, hand.Bottles);
        Assert.Equal(0f, hand.MissProgress);
        Assert.Equal(0f, hand.Drunkiness);
        // UnityEngine.Object's == makes a destroyed object compare equal to null while the
        // reference itself is not null, so Assert.Null would fail here.
        Assert.True(oldBottle == null);
        // Start places a single new bottle at (0, -1.5, 0).
        Assert.Equal(new Vector3(0, -1.5f, 0), GameObject.FindGameObjectsWithTag("Bottle").Single().transform.position);
        Assert.Same(Bar.Data.curGameBG, Find("Background").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(Bar.Data.curGameBG == Bar.Data.gameBGs[0], Find("Background/TV").activeSelf);
    }

    [Fact]
    public void DragMovesTheHandWithinTheView()
    {
        Bar.StartRound();
        Player hand = Bar.Hand;
        EngineHost.SetPointer(new Vector2(540, 960), true);
        Frames(1);
        Vector3 still = hand.transform.position;
        // While sober, a pointer held still leaves the hand where it is. At drunkenness 5, the
        // hand moves without any pointer motion.
        Seconds(0.5f);
        Assert.Equal(still, hand.transform.position);
        hand.SetDrunkiness(5);
        Seconds(0.5f);
        Assert.NotEqual(still, hand.transform.position);
        hand.SetDrunkiness(0);
        // Dragging to the left edge for 3 s leaves the hand at boundPos1.x, not beyond it.
        EngineHost.SetPointer(new Vector2(0, 960), true);
        Seconds(3);
        Assert.Equal(hand.boundPos1.x, hand.transform.position.x, 3);
    }

    [Fact]
    public void ReleaseOverBottleCountsADrink()
    {
        Bar.StartRound();
        Player hand = Bar.Hand;
        string log = Printed(Bar.Grab);
        // Releasing over the bottle plays Grab and counts one drink in both score texts.
        Assert.Contains("[Audio] Hand plays Grab", log);
        Assert.Equal("You Finished 1 Drinks", Bar.Text("ScoreText"));
        Assert.Equal("1", Bar.Text("BottleScoreText"));
        // One drink gives 1 / 20 x 2.5 x 3 = 0.375 drunkenness.
        Assert.Equal(1 / 20f * 2.5f * 3, hand.Drunkiness, 4);
        // During the drink, the hand is a child of the bottle. One second later the hand is free,
        // that bottle is destroyed, and one bottle remains.
        Transform held = hand.transform.parent;
        Assert.Equal("Bottle", held.gameObject.tag);
        Seconds(1);
        Assert.Null(hand.transform.parent);
        Assert.True(held == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bottle"));
    }

    [Fact]
    public void ThirdMissEndsTheGameAndRestartPlaysAgain()
    {
        Bar.StartRound();
        Bar.Grab();
        // Waits 1.2 s after the drink before the misses.
        Seconds(1.2f);
        string log = Printed(() =>
        {
            Bar.Miss();
            Bar.Miss();
            Bar.Miss();
            Seconds(0.5f);
        });
        Assert.Contains("[Audio] Hand plays Miss", log);
        Assert.Contains("[Audio] ScriptsContainer plays GameLose", log);
        const string end = "RootCanvas/Popup/GameEndForm(Clone)";
        Assert.True(Find(end).activeSelf);
        Assert.Equal("1", Bar.Text(end + "/ScoreText"));
        // With a fresh save, the score of 1 is a new best, so BestMark shows and 1 is stored.
        Assert.True(Find(end + "/BestMark").activeSelf);
        Assert.Equal(1, Bar.Data.GetBestScore());
        // Restart closes the end form and shows 0 drinks again.
        Bar.Click(end + "/RestartButton");
        Frames(1);
        Assert.False(Find(end).activeSelf);
        Assert.Equal("You Finished 0 Drinks", Bar.Text("ScoreText"));
    }

    [Fact]
    public void CameraBlursAndShakesWithDrunkenness()
    {
        Bar.StartRound();
        GameObject camera = Find("Main Camera");
        CameraEffect effect = camera.GetComponent<CameraEffect>();
        GameCamera shake = camera.GetComponent<GameCamera>();
        Bar.Hand.SetDrunkiness(6);
        // Drunkenness 6 sets the blur iteration to 6 at once.
        Assert.Equal(6, effect.iteration);
        Seconds(2);
        Assert.True(effect.fixedRadius > 0);
        // After 2 s, the blur radius lies between fixedRadius and fixedRadius + 0.4, and the shake
        // has moved the camera away from (0, 0, -10).
        Assert.InRange(effect.blurRadius, effect.fixedRadius, effect.fixedRadius + 0.4f);
        Assert.NotEqual(new Vector3(0, 0, -10), camera.transform.position);
        // half is half the view's width in world units. The shake bounds sit 0.5 beyond each edge.
        float half = Vector2.Distance(Camera.main.ViewportToWorldPoint(new Vector2(0, 0)), Camera.main.ViewportToWorldPoint(new Vector2(1, 0))) / 2;
        Assert.Equal(-half - 0.5f, shake.LeftBound.transform.localPosition.x, 3);
        Assert.Equal(half + 0.5f, shake.RightBound.transform.localPosition.x, 3);
        Bar.Miss(); // the hand is not ready for a moment: the camera settles back, still at z -10
        Assert.Equal(-10f, camera.transform.position.z, 3);
        // The CameraBlurLevel event sets the iteration directly, and GameEnd sets it to 0.
        UFEventCenter.BroadCast<int>(GalveRelEvent.CameraBlurLevel, 3);
        Assert.Equal(3, effect.iteration);
        UFEventCenter.BroadCast(GalveRelEvent.GameEnd);
        Assert.Equal(0, effect.iteration);
    }

    [Fact]
    public void ChoosingAnUnlockedBeerSetsDegreeAndBottle()
    {
        Bar.Launch();
        Seconds(1);
        BeerUnit[] units = Bar.OpenBeers();
        Assert.Equal(7, units.Length);
        // Selecting the locked Beer2 selects nothing.
        units[1].selectButton.onClick.Invoke();
        Assert.Null(Bar.Data.selectedBeer);
        Bar.Hand.currentBeerDegree = 0; // the scene starts it at Beer1's degree
        units[0].selectButton.onClick.Invoke();
        Assert.Same(Bar.Data.beerDataList[0], Bar.Data.selectedBeer);
        // Selecting Beer1 sets the degree to 3 and puts Beer1's sprite on the single bottle. The
        // mask then shows on Beer2's unit but not on Beer1's.
        Assert.Equal(3f, Bar.Hand.currentBeerDegree);
        Assert.Equal("Beer1", GameObject.FindGameObjectsWithTag("Bottle").Single().GetComponent<Bottle>().beerSpr.sprite.name);
        Assert.False(units[0].mask.activeSelf);
        Assert.True(units[1].mask.activeSelf);
    }

    [Fact]
    public void BeersUnlockByVideoAndShareButNotUnpaid()
    {
        Bar.Launch();
        Seconds(1);
        BeerUnit[] units = Bar.OpenBeers();
        units[1].unlockButton.onClick.Invoke(); // no video before the ad parameters are read, 3 s in
        Frames(2);
        Assert.True(Bar.Data.GetBeerLockState(BeerType.Beer2));
        Seconds(2.1f);
        // At 3.1 s of game time, the video unlock works and the lock icon goes.
        units[1].unlockButton.onClick.Invoke();
        Frames(2);
        Assert.False(Bar.Data.GetBeerLockState(BeerType.Beer2));
        Assert.False(units[1].lockIcon.activeSelf);
        // Sharing writes ShareImage.png to SaveDir and unlocks Beer3.
        units[2].shareButton.onClick.Invoke();
        Assert.False(Bar.Data.GetBeerLockState(BeerType.Beer3));
        Assert.True(File.Exists(Path.Combine(SaveDir, "ShareImage.png")));
        // The game's own store only logs the purchase of beer4 and leaves Beer4 locked, unlike
        // BeerTests' PaidStore.
        string log = Printed(() => units[3].purchaseButton.onClick.Invoke());
        Assert.Contains("purchase of beer4", log);
        Assert.True(Bar.Data.GetBeerLockState(BeerType.Beer4));
        Assert.True(units[3].lockIcon.activeSelf);
        // The unlock is written to PlayerPrefs.json under SaveDir.
        Assert.Contains("BeerLockStateBeer3", File.ReadAllText(Path.Combine(SaveDir, "PlayerPrefs.json")));
    }

    [Fact]
    public void SettingSwitchesFlipPersistAndOpenPages()
    {
        Bar.Launch();
        Seconds(1);
        const string form = "RootCanvas/Popup/SettingForm(Clone)";
        Bar.Click(Bar.Menu + "SettingButton");
        Frames(1);
        Assert.True(Find(form + "/SoundButton/on").activeSelf);
        // Each tap flips its switch and its on and off markers. Music off mutes MusicPlayer, and
        // both states go to PlayerPrefs.json.
        Bar.Click(form + "/SoundButton");
        Bar.Click(form + "/MusicButton");
        Assert.False(AudioManager.soundOn);
        Assert.False(Find(form + "/SoundButton/on").activeSelf);
        Assert.True(Find(form + "/MusicButton/off").activeSelf);
        Assert.True(Find("MusicPlayer").GetComponent<AudioSource>().mute);
        string prefs = File.ReadAllText(Path.Combine(SaveDir, "PlayerPrefs.json"));
        Assert.Contains("BeerSoundOn", prefs);
        Assert.Contains("BeerMusicOn", prefs);
        // The channel and agreement forms open as further popups over the settings form.
        Bar.Click(form + "/ChannelButton");
        Bar.Click(form + "/AgreementButton");
        Assert.True(Find("RootCanvas/Popup/ChannelForm(Clone)").activeSelf);
        Assert.True(Find("RootCanvas/Popup/AgreementForm(Clone)").activeSelf);
        for (int i = 0; i < 3; i++)
        {
            // Three taps on the settings close button, 1 s apart, leave the settings and channel
            // forms closed.
            Bar.Click(form + "/CloseButton");
            Seconds(1);
        }
        Assert.False(Find(form).activeSelf);
        Assert.False(Find("RootCanvas/Popup/ChannelForm(Clone)").activeSelf);
    }

    [Fact]
    public void PlayAudioPlaysCachedClipsWhileSoundIsOn()
    {
        Bar.Launch();
        Frames(1);
        AudioManager audio = UFSingleton<AudioManager>.Instance;
        string log = Printed(() =>
        {
            // A known clip is played and logged, and an unknown name logs a not-found line. With
            // sound off, GameLose is not played or logged at all.
            audio.PlayAudio("OnClick");
            audio.PlayAudio("Nope");
            AudioManager.SetSoundState(false);
            audio.PlayAudio("GameLose");
        });
        Assert.Contains("[Audio] ScriptsContainer plays OnClick", log);
        Assert.Contains("音频文件不存在:Nope", log);
        Assert.DoesNotContain("GameLose", log);
    }

    [Fact]
    public void AdsPauseAndRecoverTheMusic()
    {
        Bar.Launch();
        // Waits until past 4 s of game time, when MusicPlayer's source is enabled.
        Seconds(4.1f);
        AudioSource music = Find("MusicPlayer").GetComponent<AudioSource>();
        Assert.True(music.enabled);
        // TempCloseAudio disables MusicPlayer's AudioSource, and RecoverAudio enables it again.
        Singleton<SDKController>.Instance.TempCloseAudio();
        Assert.False(music.enabled);
        Singleton<SDKController>.Instance.RecoverAudio();
        Assert.True(music.enabled);
    }

    [Fact]
    public void BartenderTipsAndFullCutoffMeterEndThePanel()
    {
        Bar.Launch();
        Frames(2);
        BartenderText bartender = Find("BartenderText").GetComponent<BartenderText>();
        Animator animator = bartender.GetComponent<Animator>();
        // Show sets the text and turns the animator's Visible flag on, and it goes off
        // TIPS_STAY_TIME later.
        bartender.Show("Last call");
        Assert.Equal("Last call", Bar.Text("BartenderText/Text"));
        Assert.True(animator.GetBool("Visible"));
        Seconds(GameData.TIPS_STAY_TIME + 0.1f);
        Assert.False(animator.GetBool("Visible"));
        // The Space key makes the bartender show the text 123.
        EngineHost.PressKey(KeyCode.Space);
        Frames(1);
        Assert.Equal("123", Bar.Text("BartenderText/Text"));
        CutoffMeter meter = Find("CutoffMeter").GetComponent<CutoffMeter>();
        meter.Miss();
        // One miss takes the meter to 34.
        Assert.Equal(34f, meter.Slider.value);
        meter.Miss();
        meter.Miss();
        // After three misses the meter is full, so hiding the bartender text also plays Lose and
        // shows EndGamePanel.
        string log = Printed(meter.HideBartenderText);
        Assert.False(animator.GetBool("Visible"));
        Assert.Contains("[Audio] CutoffMeter plays Lose", log);
        Assert.True(Find("EndGamePanel").activeSelf);
    }

    [Fact]
    public void TransitionCallsBackAndHidesAtTheEnd()
    {
        Bar.Launch();
        Frames(1);
        GameObject go = Find("BeerTransition");
        BeerTransition transition = go.GetComponent<BeerTransition>();
        Assert.False(go.activeSelf);
        List<string> calls = new List<string>();
        transition.ShowTransition(() => calls.Add("half"), () => calls.Add("preEnd"), () => calls.Add("end"));
        Frames(1);
        Assert.True(go.activeSelf);
        Assert.True(transition.isTransition);
        Assert.True(transition.animator.GetBool("Transition"));
        // SendMessage calls the transition's three handlers by name, in play order. The object
        // stays shown until OnTransitionEnd.
        go.SendMessage("OnTransitionHalf", null);
        go.SendMessage("OnTransitionPreEnd", null);
        Assert.True(go.activeSelf);
        go.SendMessage("OnTransitionEnd", null);
        // The callbacks run in the order half, preEnd, end. The end hides the object and clears
        // isTransition.
        Assert.Equal(new[] { "half", "preEnd", "end" }, calls);
        Assert.False(go.activeSelf);
        Assert.False(transition.isTransition);
    }

    [Fact]
    public void BackgroundsFollowChangesAndFitTheScreen()
    {
        // A 1125 x 2436 screen is narrower than 9:16.
        EngineHost.SetScreen(1125, 2436);
        Bar.Launch();
        Seconds(1);
        // At this screen size, the TV is scaled to zero.
        Assert.Equal(Vector3.zero, Find("Background/TV").transform.localScale);
        Sprite first = Bar.Data.curGameBG;
        // SetRandomBG may pick the same background again, so it is called up to 20 times until the
        // background changes.
        for (int i = 0; i < 20 && Bar.Data.curGameBG == first; i++) Bar.Data.SetRandomBG();
        Assert.NotSame(first, Bar.Data.curGameBG);
        // Both the scene's background and the menu's BG follow the new choice.
        Assert.Same(Bar.Data.curGameBG, Find("Background").GetComponent<SpriteRenderer>().sprite);
        Assert.Same(Bar.Data.curUIBG, Find(Bar.Menu + "BG").GetComponent<Image>().sprite);
        Vector2 canvas = UFSingleton<UFUIManager>.Instance.GetCanvasSize();
        Vector2 bg = Find(Bar.Menu + "BG").GetComponent<RectTransform>().sizeDelta;
        // The menu BG matches the canvas height and is at least as wide as the canvas, so it
        // covers it.
        Assert.Equal(canvas.y, bg.y, 2);
        Assert.True(bg.x >= canvas.x);
    }
}
