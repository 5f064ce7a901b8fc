// The framework: events, UI manager and animations, UITools, timers, pool, localization, screenshot.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityFramework.Tools;
using UnityFramework.UI;
using Xunit;

/// <summary>
/// Drives framework classes directly, on bare objects made by Make or registered as prefabs,
/// without the game scene. UI facts first register the root canvas and each form they show.
/// </summary>
public class FrameworkTests : TestHost
{
    // The root canvas prefab (1080 x 1920, four containers) that UFUIManager loads.
    static void RegisterCanvas()
    {
        // Built inactive and activated only after registration, so the prefab is complete before
        // it is live.
        GameObject canvas = new GameObject(UFUIDefine.ROOT_CANVAS_NAME);
        canvas.SetActive(false);
        canvas.AddComponent<Canvas>().GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        // The containers are named after form types. Paths such as
        // RootCanvas/Normal/MenuForm(Clone) show that a form is placed under the container of its
        // type.
        foreach (string name in new[] { "Normal", "Fixed", "Popup", "Toast" })
            new GameObject(name).AddComponent<RectTransform>().transform.SetParent(canvas.transform, false);
        EngineHost.RegisterPrefab("Prefabs/UI/RootCanvas", canvas);
        canvas.SetActive(true);
    }

    /// <summary>
    /// Makes a bare UIFormBase with the given type, animation and mode. Registers it under the path
    /// UFUIDefine.GetUIFormPath gives for that name, which is where ShowUIForm loads it from. The
    /// fields are set while the object is inactive.
    /// </summary>
    static void RegisterForm(UIFormName name, UIFormType type, UIFormAnimationType anim, UIFormAnimationMode mode)
    {
        GameObject go = new GameObject(name.ToString());
        go.SetActive(false);
        go.AddComponent<RectTransform>();
        UIFormBase form = go.AddComponent<UIFormBase>();
        form.uiFormName = name;
        form.uiFormType = type;
        form.animationType = anim;
        form.animationMode = mode;
        EngineHost.RegisterPrefab(UFUIDefine.GetUIFormPath(name), go);
        go.SetActive(true);
    }

    /// <summary>
    /// Finds a shown form by its container and name, adding the (Clone) suffix that instantiation
    /// gives.
    /// </summary>
    static UIFormBase Form(string path) { return Find("RootCanvas/" + path + "(Clone)").GetComponent<UIFormBase>(); }

    [Fact]
    public void EventsReachListenersUntilRemoved()
    {
        int calls = 0, got = 0;
        Action plain = () => calls++;
        Action<int> withArg = n => got = n;
        UFEventCenter.AddListener(GalveRelEvent.UI_UpdateFormContent, plain);
        UFEventCenter.AddListener<int>(GalveRelEvent.Bottles, withArg);
        UFEventCenter.BroadCast(GalveRelEvent.UI_UpdateFormContent);
        UFEventCenter.BroadCast(GalveRelEvent.Bottles, 7);
        UFEventCenter.RemoveListener(GalveRelEvent.UI_UpdateFormContent, plain);
        UFEventCenter.RemoveListener<int>(GalveRelEvent.Bottles, withArg);
        // After removal, neither broadcast reaches its listener, so calls stays 1 and got keeps 7
        // rather than 9.
        UFEventCenter.BroadCast(GalveRelEvent.UI_UpdateFormContent);
        UFEventCenter.BroadCast(GalveRelEvent.Bottles, 9);
        Assert.Equal(1, calls);
        Assert.Equal(7, got);
    }

    [Fact]
    public void UIManagerShowsClosesFormsAndMapsPositions()
    {
        RegisterCanvas();
        RegisterForm(UIFormName.MenuForm, UIFormType.Normal, UIFormAnimationType.None, UIFormAnimationMode.Intact);
        UFUIManager.Instance.ShowUIForm(UIFormName.MenuForm);
        Assert.True(Find("RootCanvas/Normal/MenuForm(Clone)").activeSelf);
        // The canvas size comes from the registered 1080 x 1920 root.
        Assert.Equal(new Vector2(1080, 1920), UFUIManager.Instance.GetCanvasSize());
        // The screen centre (540, 960) maps to the UI origin.
        Assert.Equal(Vector3.zero, UFUnityTools.ScreenToUIPosition(new Vector3(540, 960, 0)));
        // The reverse mapping gives values from 0 to 1. UI x -540, the left edge, matches (-540 +
        // 540) / 1080 = 0, and y 0 matches (0 + 960) / 1920 = 0.5.
        Assert.Equal(new Vector2(0, 0.5f), UITools.UIPositionToScreenPosition(new Vector2(-540, 0)));
        // Closing deactivates the instance, which Find still reaches afterwards.
        UFUIManager.Instance.CloseUIForm(UIFormName.MenuForm);
        Assert.False(Find("RootCanvas/Normal/MenuForm(Clone)").activeSelf);
    }

    [Fact]
    public void PopupsCloseTopFirstAndHiddenOneComesBack()
    {
        RegisterCanvas();
        RegisterForm(UIFormName.SettingForm, UIFormType.Popup, UIFormAnimationType.Popup, UIFormAnimationMode.Intact);
        RegisterForm(UIFormName.ChannelForm, UIFormType.Popup, UIFormAnimationType.None, UIFormAnimationMode.Intact);
        // With this static flag, a popup shown over another hides the lower one. Both flags are
        // static, so the finally block puts them back for other facts.
        UFUIDefine.AUTO_HIDE_FREEZED_POPUP = true;
        try
        {
            UFUIManager ui = UFUIManager.Instance;
            ui.ShowUIForm(UIFormName.SettingForm);
            // Lets SettingForm's popup open animation finish before ChannelForm covers it.
            Seconds(0.5f);
            ui.ShowUIForm(UIFormName.ChannelForm);
            UIFormBase under = Form("Popup/SettingForm"), top = Form("Popup/ChannelForm");
            Assert.False(under.gameObject.activeSelf);
            // CloseUIForm without a name closes the top popup and shows the one under it again.
            ui.CloseUIForm();
            Assert.False(top.gameObject.activeSelf);
            Assert.True(under.gameObject.activeSelf);
            Assert.Equal(Vector3.one, under.transform.localScale); // re-shown without its animation

            // With this flag, a redisplayed popup restarts its open animation from scale zero and
            // reaches full scale within 0.5 s.
            UFUIDefine.PLAY_ANIMATION_ON_REDISPLAY = true;
            ui.ShowUIForm(UIFormName.ChannelForm);
            ui.CloseUIForm();
            Assert.True(under.gameObject.activeSelf);
            Assert.Equal(Vector3.zero, under.transform.localScale); // its open animation restarts
            Seconds(0.5f);
            Assert.Equal(Vector3.one, under.transform.localScale);

            ui.ShowUIForm(UIFormName.SettingForm); // shown again: it moves to the top, not on the stack twice
            ui.CloseUIForm();
            Seconds(0.5f);
            ui.ShowUIForm(UIFormName.ChannelForm);
            ui.CloseUIForm();
            // SettingForm was closed as the top form, so closing ChannelForm no longer brings it
            // back.
            Assert.False(under.gameObject.activeSelf);
        }
        finally
        {
            UFUIDefine.AUTO_HIDE_FREEZED_POPUP = false;
            UFUIDefine.PLAY_ANIMATION_ON_REDISPLAY = false;
        }
    }

    [Fact]
    public void AnimationModesDecideWhenFormsHide()
    {
        RegisterCanvas();
        // The same Popup animation is used in three modes: OpenOnly for SettingForm, Intact for
        // ChannelForm and CloseOnly for AgreementForm.
        RegisterForm(UIFormName.SettingForm, UIFormType.Popup, UIFormAnimationType.Popup, UIFormAnimationMode.OpenOnly);
        RegisterForm(UIFormName.ChannelForm, UIFormType.Popup, UIFormAnimationType.Popup, UIFormAnimationMode.Intact);
        RegisterForm(UIFormName.AgreementForm, UIFormType.Fixed, UIFormAnimationType.Popup, UIFormAnimationMode.CloseOnly);
        UFUIManager ui = UFUIManager.Instance;
        ui.ShowUIForm(UIFormName.AgreementForm);
        Assert.Equal(Vector3.one, Form("Fixed/AgreementForm").transform.localScale); // no open tween
        ui.ShowUIForm(UIFormName.SettingForm);
        ui.ShowUIForm(UIFormName.ChannelForm);
        Seconds(0.5f);
        // The forms are closed after 0.5 s, once both open animations are done.
        ui.CloseUIForm(UIFormName.ChannelForm);
        ui.CloseUIForm(UIFormName.SettingForm);
        // OpenOnly has no close animation, so SettingForm hides as soon as it is closed.
        Assert.False(Form("Popup/SettingForm").gameObject.activeSelf);
        UIFormBase intact = Form("Popup/ChannelForm");
        // Intact plays its close animation first. The form is still shown 0.2 s after closing and
        // is hidden at scale zero by 0.35 s, in line with the 0.3 s Popup close timed in the next
        // facts.
        Seconds(0.2f);
        Assert.True(intact.gameObject.activeSelf);
        Seconds(0.15f);
        Assert.False(intact.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, intact.transform.localScale);
    }

    [Fact]
    public void NoneAnimationCallsBackAndYoyoScaleLoops()
    {
        UIFormBase form = Make("Form", typeof(RectTransform), typeof(UIFormBase)).GetComponent<UIFormBase>();
        int done = 0;
        // With None, the callback runs inside PlayAnimation, before any time passes.
        UFUIAnimation.PlayAnimation(form, UIFormAnimationType.None, () => done++, 0);
        Assert.Equal(1, done);
        form.transform.localScale = Vector3.zero;
        // This transform overload scales in a loop. Starting from zero, the scale is 1 after 1 s
        // and back to 0 after 2 s.
        UFUIAnimation.PlayAnimation(form.transform, null, 0);
        Seconds(1);
        Assert.Equal(1f, form.transform.localScale.x, 2);
        Seconds(1);
        Assert.Equal(0f, form.transform.localScale.x, 2);
    }

    [Fact]
    public void PopupSlideFadeReachTheirEndsThenCallBack()
    {
        UIFormBase form = Make("Form", typeof(RectTransform), typeof(UIFormBase)).GetComponent<UIFormBase>();
        int done = 0;
        // Plays one animation and checks that its callback has not run 0.05 s before the given
        // duration, but has run 0.01 s after it. done is then reset for the next call.
        Action<UIFormAnimationType, int, float> play = (type, param, seconds) =>
        {
            UFUIAnimation.PlayAnimation(form, type, () => done++, param);
            Seconds(seconds - 0.05f);
            Assert.Equal(0, done);
            Seconds(0.06f);
            Assert.Equal(1, done);
            done = 0;
        };
        // Parameter 0 plays the opening half and 1 the closing half. Popup opens in 0.4 s to scale
        // one and closes in 0.3 s to zero. Slide comes in within 0.55 s to the origin and leaves
        // in 0.4 s to (0, 600). Fade reaches alpha 1 in 0.8 s and 0 in 0.5 s.
        play(UIFormAnimationType.Popup, 0, 0.4f);
        Assert.Equal(Vector3.one, form.transform.localScale);
        play(UIFormAnimationType.Popup, 1, 0.3f);
        Assert.Equal(Vector3.zero, form.transform.localScale);
        play(UIFormAnimationType.Slide, 0, 0.55f);
        Assert.Equal(Vector2.zero, form.rect.anchoredPosition);
        play(UIFormAnimationType.Slide, 1, 0.4f);
        Assert.Equal(new Vector2(0, 600), form.rect.anchoredPosition);
        play(UIFormAnimationType.Fade, 0, 0.8f);
        Assert.Equal(1f, form.canvasGroup.alpha);
        play(UIFormAnimationType.Fade, 1, 0.5f);
        Assert.Equal(0f, form.canvasGroup.alpha);
    }

    [Fact]
    public void UIToolsBuildAndTintImages()
    {
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = "Beer";
        // Without a name, the image is named after its sprite; the second call passes the name
        // Second.
        Image image = UITools.CreateImage(new Vector2(40, 30), sprite);
        Assert.Equal("Beer", image.name);
        Assert.Equal(new Vector2(40, 30), image.GetComponent<RectTransform>().sizeDelta);
        Transform parent = Make("Panel", typeof(RectTransform)).transform;
        UITools.SetParent(image.transform, parent);
        UITools.CreateImage(Vector2.one, sprite, "Second").transform.SetParent(parent);
        // With index 1, the first child's image is turned off while the one at index 1 stays on.
        UITools.SetChildImageState(parent, false, 1);
        // The tint reaches the child images, as child 1's red colour shows.
        UITools.SetChildImageColor(parent, new Color(1, 0, 0, 1));
        Assert.Same(parent, image.transform.parent);
        Assert.False(image.enabled);
        Assert.True(parent.GetChild(1).GetComponent<Image>().enabled);
        Assert.Equal(new Color(1, 0, 0, 1), parent.GetChild(1).GetComponent<Image>().color);
    }

    [Fact]
    public void UIToolsGeometry()
    {
        RegisterCanvas();
        UFUIManager ui = UFUIManager.Instance;
        RectTransform panel = Make("Panel", typeof(RectTransform)).GetComponent<RectTransform>();
        panel.transform.SetParent(Find("RootCanvas/Normal").transform, false);
        panel.anchoredPosition = new Vector2(5, 5);
        RectTransform rect = Make("Rect", typeof(RectTransform)).GetComponent<RectTransform>();
        rect.transform.SetParent(panel.transform, false);
        rect.anchoredPosition = new Vector2(100, 50);
        rect.sizeDelta = new Vector2(200, 100);
        // The corners are local to the rect, starting at (0, 0) in the bottom left and going
        // through the top left and top right to (200, 0).
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(0, 100), new Vector2(200, 100), new Vector2(200, 0) },
            UITools.GetRectVertexPosition(rect));
        // The world anchor adds the panel's (5, 5) to the rect's (100, 50), giving (105, 55).
        Assert.Equal(new Vector2(105, 55), UITools.GetWorldAnchorPosition(rect));
        Rect screen = UITools.GetScreenRect(rect);
        // The screen rect is in 0 to 1 units, so its width is 200 / 1080.
        Assert.Equal(new Vector2(0.5f, 0.5f), new Vector2(screen.x, screen.y));
        Assert.Equal(200f / 1080, screen.width, 4);

        UITools.SetFullScreen(rect, true, 0);
        // With these arguments, the offsets leave 20 on each side, 90 at the bottom and 150 at the
        // top.
        Assert.Equal(new Vector2(20, 90), rect.offsetMin);
        Assert.Equal(new Vector2(-20, -150), rect.offsetMax);
        rect.sizeDelta = new Vector2(1000, 1000);
        UITools.StretchToFullScreen(rect);
        // Stretching turns the 1000 x 1000 square into the canvas's larger side, 1920, on both
        // axes.
        Assert.Equal(new Vector2(1920, 1920), rect.sizeDelta);
        rect.sizeDelta = new Vector2(1000, 1000);
        UITools.ExpandToFullScreen(rect);
        Assert.Equal(new Vector2(1920, 1920), rect.sizeDelta); // covers the canvas: no black edge
    }

    [Fact]
    public void TimerManagerTicksExtendsAndRemoves()
    {
        UFTimerManager timers = Make("Timers", typeof(UFTimerManager)).GetComponent<UFTimerManager>();
        UFTimer timer = timers.CreateTimer("t", 1, 1, true, true);
        int rounds = 0;
        timer.BindingTimerEvent(null, null, () => rounds++);
        timer.Start();
        // Adding 1 s turns the 1 s round into 2 s. At 1.5 s no round has ended and 0.5 s are left;
        // by 2.1 s one round has ended.
        timers.AddSecondsToTimer("t", 1);
        Seconds(1.5f);
        Assert.Equal(0, rounds);
        Assert.Equal(0.5f, timer.restTime, 1);
        Seconds(0.6f);
        Assert.Equal(1, rounds);
        // RemoveTimer takes effect by the next frame.
        timers.RemoveTimer("t");
        Frames(1);
        Assert.Null(timers.GetTimer("t"));
        // A create, remove and create within the same frame must leave the newer timer registered,
        // not remove it along with the old one.
        timers.CreateTimer("t", 1);
        timers.RemoveTimer("t");
        UFTimer again = timers.CreateTimer("t", 1); // a restart within one frame
        Frames(1);
        Assert.Same(again, timers.GetTimer("t"));
    }

    [Fact]
    public void TimerLoopCounts()
    {
        UFTimerManager timers = Make("Timers", typeof(UFTimerManager)).GetComponent<UFTimerManager>();
        int rounds = 0, over = 0, forever = 0;
        UFTimer twice = timers.CreateTimer("twice", 1, 2, true, true, true);
        twice.BindingTimerEvent(null, null, () => rounds++, null, () => over++);
        twice.Start();
        UFTimer endless = timers.CreateTimer("endless", 1, -1, true, true, true);
        endless.BindingTimerEvent(null, null, () => forever++);
        endless.Start();
        Seconds(5.2f);
        // twice runs two rounds, fires the end callback in BindingTimerEvent's fifth slot once,
        // and is then removed. endless, with -1, has run five 1 s rounds by 5.2 s and stays
        // registered.
        Assert.Equal(2, rounds);
        Assert.Equal(1, over);
        Assert.Null(timers.GetTimer("twice"));
        Assert.Equal(5, forever);
        Assert.NotNull(timers.GetTimer("endless"));
    }

    [Fact]
    public void TimerFirstRoundRuleAndProgress()
    {
        UFTimerManager timers = Make("Timers", typeof(UFTimerManager)).GetComponent<UFTimerManager>();
        int rounds = 0;
        UFTimer quick = timers.CreateTimer("quick", 4, 3, true, false, true);
        quick.BindingTimerEvent(null, null, () => rounds++);
        quick.Start();
        // With these arguments, Start ends a first round at once. After 1 s of the 4 s round,
        // progress is 0.25 and 3 s are left, shown as 00:00:03.
        Assert.Equal(1, rounds);
        Seconds(1);
        Assert.Equal(0.25f, quick.progress, 1);
        Assert.Equal("00:00:03", quick.restTimeInFormat);
    }

    [Fact]
    public void TimerResumesAfterGameRestart()
    {
        UFTimerManager timers = Make("Timers", typeof(UFTimerManager)).GetComponent<UFTimerManager>();
        // saved and temp differ only in the third argument, and after Quit and Reset only saved is
        // restored.
        timers.CreateTimer("saved", 10, 1, false, true).Start();
        timers.CreateTimer("temp", 10, 1, true, true).Start();
        Seconds(2);
        EngineHost.Quit();
        EngineHost.Reset(Path.Combine(Root, "src"), SaveDir);
        timers = Make("Timers", typeof(UFTimerManager)).GetComponent<UFTimerManager>();
        Assert.Null(timers.GetTimer("temp"));
        UFTimer saved = timers.GetTimer("saved");
        int rounds = 0;
        saved.BindingTimerEvent(null, null, () => rounds++);
        saved.Start();
        float rest = saved.restTime;
        Assert.InRange(rest, 8f, 10f); // the wall-clock end is kept; game time starts again at 0
        // The restored timer ends close to its remaining time: not 0.2 s before it, but within 0.1
        // s after it.
        Seconds(rest - 0.2f);
        Assert.Equal(0, rounds);
        Seconds(0.3f);
        Assert.Equal(1, rounds);
    }

    [Fact]
    public void PoolHandsOutAndTakesBackCopies()
    {
        UFObjectsPool pool = Make("Pool", typeof(UFObjectsPool)).GetComponent<UFObjectsPool>();
        // Caches two copies of the bottle object under the key bottle.
        pool.AddObjectToCaches("bottle", Make("Bottle"), 2);
        GameObject[] got = pool.RequestObjects("bottle", 2);
        // Copies come out active, distinct and parented to ObjectsContainer.
        Assert.True(got[0].activeSelf && got[1].activeSelf && got[0] != got[1]);
        Assert.Equal("ObjectsContainer", got[0].transform.parent.name);
        pool.ReplaceObject(got[0]);
        Assert.False(got[0].activeSelf);
        // ResetObject takes back every copy handed out under the key, not only the returned ones.
        pool.ResetObject("bottle");
        Assert.False(got[1].activeSelf);
        // An unknown key gives null.
        Assert.Null(pool.RequestObject("unknown"));
    }

    [Fact]
    public void PoolRefillsFiveWhenEmptyAndIgnoresDoubleReturn()
    {
        UFObjectsPool pool = Make("Pool", typeof(UFObjectsPool)).GetComponent<UFObjectsPool>();
        pool.AddObjectToCaches("bottle", Make("Bottle"), 1);
        GameObject first = pool.RequestObject("bottle");
        pool.ReplaceObject(first);
        pool.ReplaceObject(first);
        // The second return of the same copy is ignored: first comes out once, and the next
        // request gets a new copy.
        Assert.Same(first, pool.RequestObject("bottle"));
        GameObject second = pool.RequestObject("bottle");
        Assert.NotSame(first, second);
        // With its only copy handed out, the cache made five more, so the container holds 1 + 5 =
        // 6.
        Assert.Equal(6, Find("ObjectsContainer").transform.childCount);
    }

    /// <summary>
    /// The table has two entries: Hello in en and zh, and Two only in en. The C# text "\\n" puts a
    /// backslash and an n into the table, which GetLocalizationText turns into a line break.
    /// </summary>
    const string Table = "<root><Text id=\"Hello\"><en>Hello</en><zh>你好</zh></Text>"
        + "<Text id=\"Two\"><en>one\\ntwo</en></Text></root>";

    /// <summary>
    /// The fields are set while the object is inactive, so the component has its table and font
    /// when it starts. The next fact expects the language event to be raised during this call.
    /// </summary>
    static UFLocalization MakeLocalization(TextAsset table = null)
    {
        GameObject go = new GameObject("Localization");
        go.SetActive(false);
        UFLocalization loc = go.AddComponent<UFLocalization>();
        loc.localization = table ?? new TextAsset(Table);
        loc.chineseFont = new Font();
        go.SetActive(true);
        return loc;
    }

    [Fact]
    public void LocalizationPicksLanguageAndText()
    {
        EngineHost.SetLanguage(SystemLanguage.ChineseSimplified);
        string told = null;
        UFLocalization.LocalizationEvent listener = lang => told = lang;
        UFLocalization.OnGetSystemLanguage += listener;
        try
        {
            UFLocalization loc = MakeLocalization();
            // The listener hears zh for ChineseSimplified while MakeLocalization runs.
            Assert.Equal("zh", told);
            Assert.True(loc.IsChinese());
            Assert.Equal("你好", loc.GetLocalizationText("Hello"));
            Assert.Same(loc.chineseFont, loc.GetFont(FontType.Chinese));
        }
        finally
        {
            UFLocalization.OnGetSystemLanguage -= listener;
        }
        EngineHost.SetLanguage(SystemLanguage.Japanese);
        // Under Japanese, with the game's Localization asset, Start gives the English text.
        Assert.Equal("Start", MakeLocalization(Resources.Load<TextAsset>("Localization")).GetLocalizationText("Start"));
    }

    [Fact]
    public void LocalizationFallsBackToEnglishAndBreaksLines()
    {
        EngineHost.SetLanguage(SystemLanguage.Chinese);
        UFLocalization loc = MakeLocalization();
        // Under Chinese, Two has no zh entry, so the English text is used, with its line break. An
        // unknown id gives an empty string.
        Assert.Equal("one" + Environment.NewLine + "two", loc.GetLocalizationText("Two"));
        Assert.Equal(string.Empty, loc.GetLocalizationText("Missing"));
    }

    [Fact]
    public void ScreenShotWritesPngAndPassesPath()
    {
        UFScreenShot shot = Make("Shot", typeof(UFScreenShot)).GetComponent<UFScreenShot>();
        string path = null;
        // The rect is in 0 to 1 screen units: the right half and the bottom quarter.
        shot.ScreenShot(new Rect(0.5f, 0, 0.5f, 0.25f), p => path = p);
        // The file and the callback come a frame later.
        Frames(1);
        Assert.Equal(Path.Combine(SaveDir, SDKData.SHARE_SCREEN_SHOT_NAME), Path.GetFullPath(path));
        byte[] png = File.ReadAllBytes(path);
        // The first eight bytes are the PNG file signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
        // Both values fit the rect's 0.5 x 1080 = 540 and 0.25 x 1920 = 480.
        Assert.Equal(540, shot.texture.width);
        Assert.Equal(480, shot.texture.height);
        Assert.NotNull(shot.lastScreenShot);
    }
}
