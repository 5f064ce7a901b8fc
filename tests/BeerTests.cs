// Rules that play rests on: unlocks, best score, game end, caps, controls, persistence.
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact drives the game through Bar's play steps and waits with Seconds and Frames, then reads
/// GameData, PlayerPrefs or scene objects to check one rule.
/// </summary>
public class BeerTests : TestHost
{
    /// <summary>A store that is paid at once, standing in for a real purchase.</summary>
    class PaidStore : IPurchasing
    {
        /// <summary>
        /// Holds the item id of the last OnPurchaseItem call, and stays null until a call is made.
        /// </summary>
        public string bought;
        public bool AlreadyPurchase { get; set; }
        public event Action<bool> OnBuyProductEvent;
        public void Initial() { }
        public void OnPurchaseSuccess() { }

        /// <summary>
        /// Reports success both ways: first to any OnBuyProductEvent subscribers, then through
        /// callBack. A caller listening on either one sees the purchase. A null callBack would
        /// throw.
        /// </summary>
        public void OnPurchaseItem(string itemID, Action<bool> callBack)
        {
            bought = itemID;
            if (OnBuyProductEvent != null) OnBuyProductEvent(true);
            callBack(true);
        }
    }

    /// <summary>
    /// GetBeerLockState gives true while a beer is locked. With Beer2 to Beer5 unlocked, Beer7
    /// stays locked. Unlocking Beer6, the last of the others, frees it.
    /// </summary>
    [Fact]
    public void Beer7UnlocksOnlyOnceEveryOtherBeerIs()
    {
        Bar.Launch();
        Seconds(1);
        BeerUnit[] units = Bar.OpenBeers();
        foreach (BeerType type in new[] { BeerType.Beer2, BeerType.Beer3, BeerType.Beer4, BeerType.Beer5 })
            Bar.Data.UnlockBeer(type, true);
        Assert.True(Bar.Data.GetBeerLockState(BeerType.Beer7));
        Bar.Data.UnlockBeer(BeerType.Beer6, true);
        Assert.False(Bar.Data.GetBeerLockState(BeerType.Beer7));
        // Unlocking the other beers must not write a lock state for Beer1. Note that 0 is also
        // what an absent key returns.
        Assert.Equal(0, PlayerPrefs.GetInt("BeerLockStateBeer1", 0));
        // The open form's unit for Beer7 (index 6) drops its lock icon and special-unlock marker
        // without being reopened.
        Assert.False(units[6].lockIcon.activeSelf);
        Assert.False(units[6].specialUnlockGo.activeSelf);
    }

    [Fact]
    public void ThirdMissEndsTheGameOnceAndKeepsAHigherBest()
    {
        int ends = 0;
        Action onEnd = () => ends++;
        // Counts GameEnd broadcasts. The finally block removes the listener so that it does not
        // outlive this fact.
        UFEventCenter.AddListener(GalveRelEvent.GameEnd, onEnd);
        try
        {
            Bar.StartRound();
            // The lower second value is ignored: setting 5 and then 3 leaves a best of 5.
            Bar.Data.SetBestScore(5);
            Bar.Data.SetBestScore(3);
            Assert.Equal(5, Bar.Data.GetBestScore());
            string log = Printed(() =>
            {
                Bar.Miss();
                Bar.Miss();
                // Two misses and 1.5 s later, the round is still running.
                Seconds(1.5f);
                Assert.Equal(0, ends);
                Bar.Miss();
                Seconds(3);
            });
            // The third miss ends the round once and plays GameLose once. No drink was taken, so
            // the best of 5 stays and BestMark is hidden.
            Assert.Equal(1, ends);
            Assert.Single(Regex.Matches(log, "plays GameLose"));
            Assert.False(Find("RootCanvas/Popup/GameEndForm(Clone)/BestMark").activeSelf);
            Assert.Equal(5, Bar.Data.GetBestScore());
        }
        finally
        {
            UFEventCenter.RemoveListener(GalveRelEvent.GameEnd, onEnd);
        }
    }

    [Fact]
    public void DrunkennessIsCappedAtTen()
    {
        Bar.StartRound();
        // A value of 25 is cut to 10, and the camera blur iteration follows the capped value.
        Bar.Hand.SetDrunkiness(25);
        Assert.Equal(10f, Bar.Hand.Drunkiness);
        Assert.Equal(10, Find("Main Camera").GetComponent<CameraEffect>().iteration);
    }

    [Fact]
    public void TelevisionShowsOnlyOnBackgroundZero()
    {
        Bar.StartRound();
        GameObject tv = Find("Background/TV");
        bool[] seen = new bool[2];
        // The background is random, so the round restarts until both the first background and
        // another one have been seen, checking the TV each time, for up to 20 tries. The assert
        // after the loop fails if both cases never came up.
        for (int i = 0; i < 20 && !(seen[0] && seen[1]); i++)
        {
            UFEventCenter.BroadCast(GalveRelEvent.GameRestart);
            bool first = Bar.Data.curGameBG == Bar.Data.gameBGs[0];
            seen[first ? 0 : 1] = true;
            Assert.Equal(first, tv.activeSelf);
        }
        Assert.True(seen[0] && seen[1]);
    }

    [Fact]
    public void CutoffMeterBelowFullShowsNoEndPanel()
    {
        Bar.Launch();
        Frames(2);
        CutoffMeter meter = Find("CutoffMeter").GetComponent<CutoffMeter>();
        // Two misses leave the meter short of full, so hiding the bartender text plays no Lose and
        // keeps EndGamePanel hidden. PlayingTests needs a third miss for that.
        meter.Miss();
        meter.Miss();
        string log = Printed(meter.HideBartenderText);
        Assert.DoesNotContain("plays Lose", log);
        Assert.False(Find("EndGamePanel").activeSelf);
    }

    [Fact]
    public void BeerUnitShowsItsUnlockControlOrPurchaseInVerifyMode()
    {
        Bar.Launch();
        Seconds(3.1f);
        BeerUnit[] units = Bar.OpenBeers();
        // In normal mode, Beer1 is open and shows no lock or controls. Beer2 offers the video
        // unlock, Beer3 offers sharing, Beer7 shows the special marker, and no purchase button
        // shows.
        Assert.False(units[0].lockIcon.activeSelf || units[0].unlockButton.gameObject.activeSelf || units[0].shareButton.gameObject.activeSelf);
        Assert.True(units[1].unlockButton.gameObject.activeSelf && !units[1].shareButton.gameObject.activeSelf);
        Assert.True(units[2].shareButton.gameObject.activeSelf && !units[2].unlockButton.gameObject.activeSelf);
        Assert.True(units[6].specialUnlockGo.activeSelf && !units[6].unlockButton.gameObject.activeSelf);
        Assert.False(units[2].purchaseButton.gameObject.activeSelf);

        // verifyMode is a flag on the SDKController singleton. The unlock that follows makes the
        // open units refresh and read it.
        Singleton<SDKController>.Instance.verifyMode = true;
        Bar.Data.UnlockBeer(BeerType.Beer2, true);
        Assert.False(units[1].purchaseButton.gameObject.activeSelf);
        // In verify mode, a locked beer shows a purchase button in place of sharing, while the
        // just-unlocked Beer2 shows none. Each unit's button carries its own sprite: Buy0_en for
        // Beer3 and Buy2_en for Beer7.
        Assert.True(units[2].purchaseButton.gameObject.activeSelf && !units[2].shareButton.gameObject.activeSelf);
        Assert.Equal("Buy0_en", units[2].purchaseButton.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("Buy2_en", units[6].purchaseButton.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(units[6].specialUnlockGo.activeSelf);
    }

    [Fact]
    public void PaidPurchaseUnlocksTheBeer()
    {
        Bar.Launch();
        Seconds(1);
        PaidStore store = new PaidStore();
        // Swaps SDKController's private _purchasing for PaidStore by reflection, so the purchase
        // button reaches it. If that field is renamed, GetField returns null and this line throws.
        typeof(SDKController).GetField("_purchasing", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(Singleton<SDKController>.Instance, store);
        BeerUnit[] units = Bar.OpenBeers();
        units[3].purchaseButton.onClick.Invoke();
        // Unit index 3 buys the item id beer4, and Beer4 is unlocked at once.
        Assert.Equal("beer4", store.bought);
        Assert.False(Bar.Data.GetBeerLockState(BeerType.Beer4));
        Assert.False(units[3].lockIcon.activeSelf);
    }

    [Fact]
    public void SettingsUnlocksAndBestScoreSurviveARestart()
    {
        Bar.Launch();
        Seconds(1);
        // Each call flips a flag that starts on, so both are off after these two lines.
        AudioManager.SwitchSound();
        AudioManager.SwitchMusic();
        Bar.Data.UnlockBeer(BeerType.Beer3, true);
        Bar.Data.SetBestScore(4);
        // Checks that nothing logged an error before the engine is quit.
        Assert.Empty(EngineHost.errors);

        EngineHost.Quit();
        // Puts the static flags back on, so the later asserts can pass only if the off state is
        // read back from the save.
        AudioManager.soundOn = AudioManager.musicOn = true;
        // Reloads from src with the same SaveDir, so what was saved there is what the new run
        // loads.
        EngineHost.Reset(Path.Combine(Root, "src"), SaveDir);
        Bar.Launch();
        Seconds(1);
        Assert.False(AudioManager.soundOn);
        Assert.False(AudioManager.musicOn);
        Assert.True(Find("MusicPlayer").GetComponent<AudioSource>().mute);
        Bar.Click(Bar.Menu + "SettingButton");
        Frames(1);
        Assert.True(Find("RootCanvas/Popup/SettingForm(Clone)/SoundButton/off").activeSelf);
        Assert.False(Bar.Data.GetBeerLockState(BeerType.Beer3));
        Assert.Equal(4, Bar.Data.GetBestScore());
    }
}
