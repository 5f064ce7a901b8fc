// Services: online parameters, ads, rate, share, analytics, purchase and
// leaderboard, items config.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the game's service layer against a local HTTP server and the engine host. It checks how
/// online parameters are fetched, cached and defaulted, and how SDKController drives ads, rating,
/// sharing, analytics, purchases, leaderboards and the items config. Tests that need a server
/// answer put their body inside a ParamServer, whose constructor changes DGPARAMS_URL before
/// anything fetches. The order is: start the server, load the game or make a manager, wait in
/// Fetched for the reply, then run about 3.1 s of frames so SDKController has read the parameters.
/// Console output captured by Printed is counted to tell which network answered.
/// </summary>
public class ServiceTests : TestHost
{
    /// <summary>
    /// A reply in the shape the manager accepts: code 0 and a dataList of name/value pairs. It sets
    /// InterCount to 5, which tests read back from the manager, from PlayerPrefs and from
    /// SDKController.interCount.
    /// </summary>
    const string Good = "{\"code\":0,\"dataList\":[{\"name\":\"InterCount\",\"value\":\"5\",\"remark\":\"\"}]}";

    /// <summary>Serves one reply to every request on a free local port, and points DGPARAMS_URL at it.</summary>
    sealed class ParamServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Volatile because tests change it on their own thread while Serve reads it on the
        /// listener thread. A change applies from the next request on.
        /// </summary>
        public volatile string reply;

        public ParamServer(string reply)
        {
            this.reply = reply;
            // Port 0 makes the OS pick a free port. The probe is stopped at once so the
            // HttpListener can bind that same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // This replaces the closed-port value set by TestHost, so it has to happen before the
            // game or a manager starts fetching.
            Environment.SetEnvironmentVariable("DGPARAMS_URL", "http://127.0.0.1:" + port + "/params");
            // A background thread, so a GetContext still blocked at the end does not keep the
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    // Blocks until a request arrives; every request gets the current reply,
                    // whatever its path or method.
                    HttpListenerContext context = listener.GetContext();
                    // An empty reply gives a zero-length body, which the empty-reply test relies
                    // on.
                    byte[] body = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }

        public void Dispose()
        {
            // Closing makes the blocked GetContext throw, which ends the loop in Serve.
            listener.Close();
        }
    }

    /// <summary>A DGParamManager made on its own (with the main-thread queue), its reply arrived.</summary>
    static DGParamManager NewParams()
    {
        // The manager's reply reaches the main thread through this queue, so one is made when the
        // scene has none; without it Fetched would time out.
        if (UnityEngine.Object.FindObjectOfType(typeof(UF.UFThreadLoom)) == null) Make("Loom", typeof(UF.UFThreadLoom));
        return Fetched(Make("Params", typeof(DGParamManager)).GetComponent<DGParamManager>());
    }

    /// <summary>
    /// Regex.Escape makes brackets in markers such as "[Admob]" match literally. Matches counts
    /// hits that do not overlap.
    /// </summary>
    static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

    static SDKController Sdk()
    {
        // Waits for the parameter reply, then runs 3.1 s of frames: ceil(3.1 * 60 - 0.001) = 186
        // frames of 1/60 s. This lets SDKController read the parameters before the test uses it.
        Fetched(LoadGame()[0].GetComponent<DGParamManager>());
        Seconds(3.1f);
        return Singleton<SDKController>.Instance;
    }

    /// <summary>Shows an ad and runs the frame in which the ad stand-ins answer.</summary>
    static void Shown(Action show)
    {
        show();
        // One frame lets the ad components deliver their callbacks before the test asserts on
        // them.
        Frames(1);
    }

    // An interstitial shown by any of the three networks.
    static int InterShows(string printed)
    {
        // Each interstitial prints one of these three lines, so the sum counts shows whichever
        // network was picked.
        return Count(printed, "[Admob] showing interstitial") + Count(printed, "[Vungle] playing YOUR_INTER_PLACEMENT_ID")
            + Count(printed, "[UnityAds] showing video ");
    }

    [Fact]
    public void OnlineParametersAreFetchedAndCached()
    {
        using (new ParamServer(Good))
        {
            GameObject[] roots = LoadGame();
            // The second argument is the fallback returned while no value is known for the name.
            Assert.Equal(4, roots[0].GetComponent<DGParamManager>().GetParam_Int(DGParamsType.InterCount, 4)); // not fetched yet
            DGParamManager manager = Fetched(roots[0].GetComponent<DGParamManager>());
            Assert.Equal(5, manager.GetParam_Int(DGParamsType.InterCount));
            // The fetched list is written to PlayerPrefs under DGParams, and a later launch falls
            // back to it.
            Assert.Contains("InterCount", PlayerPrefs.GetString("DGParams"));
            // After these frames SDKController has copied InterCount from the manager into its own
            // interCount field.
            Seconds(3.1f);
            Assert.Equal(5, Singleton<SDKController>.Instance.interCount);
        }
    }

    [Fact]
    public void EmptyOrMalformedReplyFallsBackToTheCachedParameters()
    {
        using (ParamServer server = new ParamServer(Good))
        {
            NewParams();
            // SaveDir is reused, so the restart sees the cache written by the first manager, which
            // holds InterCount 5.
            EngineHost.Reset(Path.Combine(Root, "src"), SaveDir); // a restart: PlayerPrefs read back from the file
            // From here the server sends an empty body, so the next manager has only the cache to
            // go on.
            server.reply = "";
            DGParamManager empty = NewParams();
            Assert.Equal(5, empty.GetParam_Int(DGParamsType.InterCount));
            // ShowBanner was not in the cached list, so the caller's default comes back.
            Assert.Equal("none", empty.GetParam(DGParamsType.ShowBanner, "none"));
            // Truncated JSON is handled like the empty body, and the cached InterCount 5 still
            // applies.
            server.reply = "{\"dataList\": [oops";
            Assert.Equal(5, NewParams().GetParam_Int(DGParamsType.InterCount));
        }
    }

    [Fact]
    public void MalformedReplyWithoutCacheUsesTheDefaults()
    {
        using (new ParamServer("<html>not json</html>"))
        {
            DGParamManager manager = NewParams();
            // With neither a reply that parses nor a cache, the manager's own defaults apply: 2
            // for InterCount and "1.0" for ZYVersion.
            Assert.Equal(2, manager.GetParam_Int(DGParamsType.InterCount));
            Assert.Equal("1.0", manager.GetParam(DGParamsType.ZYVersion));
            // The default "1.0" does not parse as an integer, so GetParam_Int returns the caller's
            // fallback 7.
            Assert.Equal(7, manager.GetParam_Int(DGParamsType.ZYVersion, 7)); // not an integer
            // The cache stays empty after a reply that did not parse.
            Assert.Equal("", PlayerPrefs.GetString("DGParams"));
        }
    }

    [Fact]
    public void VideoAdRewardsAndPausesTheMusic()
    {
        SDKController sdk = Sdk();
        List<string> music = new List<string>();
        Action stop = () => music.Add("stop");
        Action recover = () => music.Add("recover");
        // UFEventCenter is used through static calls, so listeners left registered would fire in
        // later tests; finally removes them.
        UFEventCenter.AddListener(GalveRelEvent.TempStopMusic, stop);
        UFEventCenter.AddListener(GalveRelEvent.RecoverMusic, recover);
        try
        {
            // Nullable, so the assertion can tell a missing callback (null) from a refusal
            // (false).
            bool? rewarded = null;
            Shown(() => sdk.ShowVideoAds(ok => rewarded = ok));
            Assert.True(rewarded);
            // The music is stopped before the video and recovered after it, once each and in that
            // order.
            Assert.Equal(new[] { "stop", "recover" }, music);
        }
        finally
        {
            UFEventCenter.RemoveListener(GalveRelEvent.TempStopMusic, stop);
            UFEventCenter.RemoveListener(GalveRelEvent.RecoverMusic, recover);
        }
    }

    [Fact]
    public void InterstitialShowsEveryInterCountCallsAndZeroTurnsThemOff()
    {
        SDKController sdk = Sdk();
        // An interCount of 0 turns interstitials off, and the InterTimes counter in PlayerPrefs is
        // not advanced either.
        sdk.interCount = 0;
        Assert.Equal(0, InterShows(Printed(() => Shown(() => sdk.CheckShowInterAds()))));
        Assert.Equal(0, PlayerPrefs.GetInt("InterTimes", 0));

        sdk.interCount = 3;
        string shown = "";
        // Each call adds that call's show count to the string. With interCount 3, shows come on
        // calls 1 and 4 of six, giving "100100".
        for (int i = 0; i < 6; i++) shown += InterShows(Printed(() => Shown(() => sdk.CheckShowInterAds())));
        Assert.Equal("100100", shown);
        // InterTimes counts every call, whether or not it showed an ad.
        Assert.Equal(6, PlayerPrefs.GetInt("InterTimes"));
    }

    [Fact]
    public void VideoNetworkWithChanceZeroIsNeverPicked()
    {
        // Per-network chances come in as parameters: Vungle at 0 and UnityAds at 1.
        string reply = "{\"dataList\":[{\"name\":\"Video_Vungle\",\"value\":\"0\"},{\"name\":\"Video_UnityAds\",\"value\":\"1\"}]}";
        using (new ParamServer(reply))
        {
            GameObject[] roots = LoadGame();
            Fetched(roots[0].GetComponent<DGParamManager>());
            Seconds(3.1f);
            SDKController sdk = Singleton<SDKController>.Instance;
            // Vungle is checked as ready first, so its absence below comes from its chance of 0
            // and not from a missing ad.
            Assert.True(Vungle.isAdvertAvailable(SDKData.placementsID[0]));
            string printed = Printed(() => { for (int i = 0; i < 6; i++) Shown(() => sdk.ShowVideoAds(null)); });
            Assert.Equal(0, Count(printed, "[Vungle] playing"));
            Assert.Equal(6, Count(printed, "[UnityAds] showing rewardedVideo"));
        }
    }

    [Fact]
    public void VideoPicksBetweenReadyNetworks()
    {
        SDKController sdk = Sdk();
        // Ten shows with the default chances. The random seed 1 set in TestHost makes the draws,
        // and so the split, the same on each run.
        string printed = Printed(() => { for (int i = 0; i < 10; i++) Shown(() => sdk.ShowVideoAds(null)); });
        int vungle = Count(printed, "[Vungle] playing YOUR_VIDEO_PLACEMENT_ID");
        int unity = Count(printed, "[UnityAds] showing rewardedVideo");
        Assert.Equal(10, vungle + unity);
        // Both networks must be picked at least once; the message prints the split when they are
        // not.
        Assert.True(vungle > 0 && unity > 0, "vungle " + vungle + ", unity ads " + unity);
    }

    [Fact]
    public void AdmobInterstitialCallsBackWhenClosed()
    {
        Sdk();
        bool closed = false;
        // Called on the Admob manager directly, without SDKController; the callback fires within
        // this call, with no frame run.
        Find("AdmobSDKManager").GetComponent<AdMobSDKManagerAndroid>().ShowAd_Inter(() => closed = true);
        Assert.True(closed);
    }

    [Fact]
    public void BannerShowsAndHides()
    {
        SDKController sdk = Sdk();
        List<bool> states = new List<bool>();
        Action<bool> listen = states.Add;
        UFEventCenter.AddListener(GalveRelEvent.BannerStateChange, listen);
        try
        {
            // ShowBannerAd and HideBannerAd each raise BannerStateChange with the new state before
            // they return.
            sdk.ShowBannerAd();
            Assert.True(sdk.BannerIsShowing());
            sdk.HideBannerAd();
            Assert.False(sdk.BannerIsShowing());
            Assert.Equal(new[] { true, false }, states);
        }
        finally
        {
            UFEventCenter.RemoveListener(GalveRelEvent.BannerStateChange, listen);
        }
    }

    [Fact]
    public void RateCallsAndroidAndRemembersTheRating()
    {
        SDKController sdk = Sdk();
        bool? rated = null;
        // ShowRate only starts the Android rating call; the callback waits until RateManager
        // receives OnRateFinished.
        string printed = Printed(() => sdk.ShowRate(ok => rated = ok));
        Assert.Contains("[Android] com.zalvinia.rateus.JavaRateus.app_launched", printed);
        // The finishing message is sent by hand. With "ok" the callback reports true and
        // AlreadyRate is set.
        Find("RateManager").SendMessage("OnRateFinished", "ok");
        Assert.True(rated);
        Assert.True(Find("RateManager").GetComponent<RateManagerAndroid>().AlreadyRate);
    }

    [Fact]
    public void RateIsAskedOnceADayThenInterstitialsShow()
    {
        SDKController sdk = Sdk();
        // The first call asks for a rating and shows no interstitial.
        string first = Printed(() => sdk.ShowRateOrInterAd());
        Assert.Contains("JavaRateus.app_launched", first);
        Assert.Equal(0, InterShows(first));
        // Run through Shown so the interstitial gets its frame. With the default interCount of 2,
        // the first interstitial call shows, as in the "100100" pattern.
        string second = Printed(() => Shown(sdk.ShowRateOrInterAd));
        Assert.DoesNotContain("JavaRateus", second);
        Assert.Equal(1, InterShows(second));
        Assert.False(sdk.NeedToShowRate());
    }

    [Fact]
    public void ShareWritesTheShareImageAndAnswers()
    {
        SDKController sdk = Sdk();
        bool? shared = null;
        // With true, the share writes its image into persistentDataPath and answers within the
        // call.
        sdk.Share(ok => shared = ok, true);
        Assert.True(shared);
        byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, SDKData.SHARE_IMAGE_NAME));
        // The file starts with the PNG signature bytes 0x89 'P' 'N' 'G'.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { png[0], png[1], png[2], png[3] });
    }

    [Fact]
    public void ShareOfScreenshotNeedsOneAndMiniProgramAnswers()
    {
        SDKController sdk = Sdk();
        bool? shared = null;
        sdk.Share(ok => shared = ok, false);
        // With false, the share needs the last screenshot, and this engine has taken none, so it
        // answers false.
        Assert.False(shared); // no screenshot yet
        // A screenshot of a small rect is taken over one frame, which gives the next share
        // something to send.
        Singleton<UFScreenShot>.Instance.ScreenShot(new Rect(0, 0, 0.1f, 0.1f), null);
        Frames(1);
        sdk.Share(ok => shared = ok, false);
        Assert.True(shared);
        // Reset so the mini-program answer is checked on its own.
        shared = null;
        sdk.ShareMiniProgram(ok => shared = ok);
        Assert.True(shared);
    }

    [Fact]
    public void UmengStartsAndPassesPagesOn()
    {
        // Umeng starts while the scene loads and prints its app key and channel.
        string started = Printed(() => LoadGame());
        Assert.Contains("[Umeng] StartWithAppKeyAndChannelId(YOUR_UMENG_APP_KEY_ANDROID, Google Play)", started);
        UmengSDKManager umeng = Singleton<SDKController>.Instance._umeng;
        string pages = Printed(() =>
        {
            umeng.OnOpenNewPage("Menu");
            umeng.OnOpenNewPage("Game");
            // Opening the page that is already current ends and begins nothing, so the expected
            // list has no second Game pair.
            umeng.OnOpenNewPage("Game");
        });
        // Only Umeng lines are kept, and carriage returns are trimmed below, so other output and
        // line endings cannot change the order check.
        string[] calls = Array.FindAll(pages.Split('\n'), l => l.StartsWith("[Umeng]"));
        Assert.Equal(new[] { "[Umeng] PageBegin(Menu)", "[Umeng] PageEnd(Menu)", "[Umeng] PageBegin(Game)" },
            Array.ConvertAll(calls, l => l.TrimEnd('\r')));
    }

    [Fact]
    public void PurchaseAndLeaderboardReachTheirStandIns()
    {
        SDKController sdk = Sdk();
        bool? paid = null, reported = null;
        string printed = Printed(() =>
        {
            // Item1 maps to the product id beer2 from the items config; this purchase reports
            // false, while the score report below reports true.
            sdk.PurchaseItem(ItemName.Item1, ok => paid = ok);
            sdk.ReportScore(SDKData.LEADERBOARD_ID, 7, ok => reported = ok);
            sdk.ShowLeaderBoard();
        });
        Assert.False(paid);
        Assert.True(reported);
        Assert.Contains("[Purchasing] purchase of beer2 asked for", printed);
        // The leaderboard id and the reported score appear together on one line.
        Assert.Contains("[GameCenter] leaderboard " + SDKData.LEADERBOARD_ID + ": best score 7", printed);
    }

    [Fact]
    public void ItemsConfigIsRead()
    {
        // Cleared so LoadGame has to read the config again instead of reusing a static value from
        // another test.
        ItemsData.itemsInfo = null;
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The price is still expected as 2.99 under this culture, so the config's decimal point
        // has to be read the same whatever CurrentCulture is.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a comma before the decimals
        try
        {
            LoadGame();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        // Six entries, one for each of Item1 to Item6.
        Assert.Equal(6, ItemsData.itemsInfo.Count);
        Assert.Equal("beer2", ItemsData.itemsInfo[ItemName.Item1].itemID);
        Assert.Equal(2.99, ItemsData.itemsInfo[ItemName.Item6].price);
    }
}
