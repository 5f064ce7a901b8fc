// The game's scene and prefabs, as the editor would hold them: objects from the game's own
// components with their inspector values. Art and sounds that the project lacks are blank
// placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;
using UnityFramework.UI;

/// <summary>
/// Builds in code the objects the editor would otherwise hold. Build returns the scene's root
/// objects, and every object handed to Prefab is left out of that list and registered instead.
/// </summary>
static class Scene
{
    // The checkout: the first folder up from the program that holds src/Resources.
    public static string FindRoot()
    {
        // Starts at the program's folder and walks up one parent at a time. If no folder up to the
        // top holds src/Resources, GetDirectoryName gives null and Path.Combine throws, so the
        // program stops before anything is built.
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "src", "Resources"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    // Roots are built inactive, so that no Awake runs before the scene is loaded whole.
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // Children are parented with worldPositionStays false, so any position set on them later
        // is local to the parent, and they are inactive in the hierarchy along with their inactive
        // root. Components are added only after that, so none of them sees an active object.
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent, false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    static GameObject Prefab(string path, GameObject go)
    {
        // Registers the object under path and then activates it, so copies made from it start
        // active.
        EngineHost.RegisterPrefab(path, go);
        go.SetActive(true);
        return go;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        // Makes a child named name that carries one component of type T and returns that
        // component. For example, Child<Text>(bartender, "Text") gives the Text on
        // BartenderText/Text.
        return Make(name, parent.transform, typeof(T)).GetComponent<T>();
    }

    static Sprite Art(string name)
    {
        // A one-pixel sprite with its pivot at the centre, named so it can be told apart from the
        // others.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// 4410 samples at 44100 Hz on one channel make a clip a tenth of a second long, not streamed.
    /// </summary>
    static AudioClip Sound(string name) { return AudioClip.Create(name, 4410, 1, 44100, false); }

    static Button Switch(GameObject form, string name)
    {
        // A button with two bare children named on and off that carry no components.
        Button button = Child<Button>(form, name);
        Make("on", button.transform);
        Make("off", button.transform);
        return button;
    }

    public static GameObject[] Build()
    {
        // Holds the scene's root objects only. The bottle, the root canvas, the forms and the beer
        // unit are never added here and exist only as registered prefabs.
        List<GameObject> roots = new List<GameObject>();

        // Managers.
        GameObject managers = Make("ScriptsContainer", null, typeof(ScriptsContainer), typeof(AudioSource), typeof(AudioManager),
            typeof(GameData), typeof(UFLocalization), typeof(UFTimerManager), typeof(UF.UFThreadLoom), typeof(DGParamManager),
            typeof(SDKController), typeof(ShareSDK), typeof(NewShareSDKManager), typeof(UFObjectsPool), typeof(UFScreenShot));
        // All the managers share the one ScriptsContainer object. BeerSelectForm walks the beer
        // list filled below and makes one BeerUnit per entry.
        GameData data = managers.GetComponent<GameData>();
        data.UIBGs = new[] { Art("UIBG0"), Art("UIBG1") };
        data.gameBGs = new[] { Art("GameBG0"), Art("GameBG1") };
        data.purchaseBtn_ZH = new[] { Art("Buy0_zh"), Art("Buy1_zh"), Art("Buy2_zh") };
        data.purchaseBtn_EN = new[] { Art("Buy0_en"), Art("Buy1_en"), Art("Buy2_en") };
        data.shareImage = Art("ShareImage");
        data.beerDataList = new List<BeerUnitData>();
        BeerUnlockType[] unlock = { BeerUnlockType.Unlocked, BeerUnlockType.Video, BeerUnlockType.Share, BeerUnlockType.Video,
            BeerUnlockType.Share, BeerUnlockType.Video, BeerUnlockType.UnlockOthers };
        // Counting down from 6 puts Beer7 first in the list. For i = 6 the entry gets order 6,
        // name and sprite Beer7, degree 3 + 6 = 9 and unlock[6], which is UnlockOthers. For i = 0
        // the last entry is Beer1, with degree 3 and Unlocked.
        for (int i = 6; i >= 0; i--)
            data.beerDataList.Add(new BeerUnitData { order = i, type = (BeerType)i, sprite = Art("Beer" + (i + 1)), degree = 3 + i,
                degreeMin = 4, degreeMax = 6, name = "Beer" + (i + 1), unlockType = unlock[i] });
        UFLocalization localization = managers.GetComponent<UFLocalization>();
        // The localization text and, below, the items config are loaded with Resources.Load. The
        // two fonts are new Font objects that carry only a name.
        localization.localization = Resources.Load<TextAsset>("Localization");
        localization.chineseFont = new Font { name = "Chinese" };
        localization.englishFont = new Font { name = "English" };
        managers.GetComponent<SDKController>().itemDataText = Resources.Load<TextAsset>("Configs/ItemsConfig");
        roots.Add(managers);

        // Camera, with the bound walls at its sides.
        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(GameCamera), typeof(CameraEffect));
        // The camera is tagged MainCamera and set back at z = -10, in front of the z = 0 plane
        // where the bar and the bottle spawn point sit.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        GameCamera gameCamera = camera.GetComponent<GameCamera>();
        gameCamera.DrunkMovementFrequency = 1f;
        gameCamera.DrunkRotationFrequency = 1.5f;
        gameCamera.LeftBound = Child<BoxCollider2D>(camera, "LeftBound");
        gameCamera.RightBound = Child<BoxCollider2D>(camera, "RightBound");
        // Both bounds are 1 by 20 and stay at the camera's local origin, since nothing here moves
        // them. The chained assignment gives each collider its own copy of the Vector2, because
        // Vector2 is a struct.
        gameCamera.LeftBound.size = gameCamera.RightBound.size = new Vector2(1, 20);
        roots.Add(camera);

        // The bar: background with its television, the bar top, the bottle spawn point.
        GameObject background = Make("Background", null, typeof(SpriteRenderer), typeof(BGChange));
        Make("TV", background.transform, typeof(SpriteRenderer), typeof(BGTelevision));
        roots.Add(background);
        GameObject bar = Make("Bar", null, typeof(BoxCollider2D));
        bar.tag = "Bar";
        // The bar's 6 by 1 collider is centred at y = -3.5, so it spans x from -3 to 3 and y from
        // -4 to -3. The bottle spawn point below sits 1.5 above the bar's top, at y = -1.5.
        bar.transform.position = new Vector3(0, -3.5f, 0);
        bar.GetComponent<BoxCollider2D>().size = new Vector2(6, 1);
        roots.Add(bar);
        GameObject spawn = Make("BottleSpawn", null);
        spawn.transform.position = new Vector3(0, -1.5f, 0);
        roots.Add(spawn);

        // The bottle is a prefab, not a root. Player gets its Transform directly as BottlePrefab
        // below. Its collider is 0.8 wide and 2.4 tall.
        GameObject bottle = Make("Bottle", null, typeof(BoxCollider2D), typeof(AudioSource), typeof(Bottle));
        bottle.tag = "Bottle";
        bottle.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 2.4f);
        bottle.GetComponent<Bottle>().BottleDropSound = Sound("BottleDrop");
        bottle.GetComponent<Bottle>().beerSpr = Child<SpriteRenderer>(bottle, "Beer");
        Prefab("Prefabs/Bottle", bottle);

        // The score, the cutoff meter and the bartender.
        GameObject endPanel = Make("EndGamePanel", null);
        roots.Add(endPanel);
        GameObject bartender = Make("BartenderText", null, typeof(Animator), typeof(BartenderText));
        Child<Text>(bartender, "Text");
        roots.Add(bartender);
        GameObject meter = Make("CutoffMeter", null, typeof(AudioSource), typeof(CutoffMeter));
        Slider slider = Child<Slider>(meter, "Slider");
        slider.maxValue = 100;
        CutoffMeter cutoff = meter.GetComponent<CutoffMeter>();
        // Three steps of 34 give 3 × 34 = 102, which passes the slider's maxValue of 100, while
        // two steps give only 68.
        cutoff.CutoffIncreasePerMiss = 34;
        cutoff.BartenderText = bartender.GetComponent<BartenderText>();
        cutoff.EndGamePanel = endPanel;
        cutoff.BubbleSound = Sound("Bubble");
        cutoff.LoseSound = Sound("Lose");
        // The meter's own AudioSource also serves as AdditionalSoundPlayer.
        cutoff.AdditionalSoundPlayer = meter.GetComponent<AudioSource>();
        roots.Add(meter);

        // The hand.
        GameObject music = Make("MusicPlayer", null, typeof(AudioSource));
        music.GetComponent<AudioSource>().clip = Sound("Music");
        roots.Add(music);
        // Every object the Player is given below is built above this line. This block must
        // therefore stay after the camera, the spawn point, the bottle, the meter, the end panel
        // and the music player.
        GameObject hand = Make("Hand", null, typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D), typeof(Player));
        hand.GetComponent<BoxCollider2D>().isTrigger = true;
        Player player = hand.GetComponent<Player>();
        // The three outlines are bare child objects with no components.
        player.OverBeerOutline = Make("OverBeerOutline", hand.transform);
        player.MissOutline = Make("MissOutline", hand.transform);
        player.GrabOutline = Make("GrabOutline", hand.transform);
        player.DrunkMovementFrequency = 0.5f;
        player.InputMoveSpeed = 3;
        player.currentBeerDegree = 3; // Beer1's, the beer unlocked from the start
        player.BottleSpawn = spawn.transform;
        player.HandSprite = Art("Hand");
        player.HandMissSprite = Art("HandMiss");
        player.HandGrabSprite = Art("HandGrab");
        player.BottlePrefab = bottle.transform;
        player.CutoffMeter = cutoff;
        player.EndGamePanel = endPanel;
        player.MusicPlayer = music.GetComponent<AudioSource>();
        player.MissSound = Sound("Miss");
        player.GrabSound = Sound("Grab");
        player.GameCamera = gameCamera;
        roots.Add(hand);

        GameObject score = Make("ScoreText", null, typeof(Text), typeof(ScoreText));
        // ScoreText points at the Player made just above.
        score.GetComponent<ScoreText>().Player = player;
        roots.Add(score);
        roots.Add(Make("BottleScoreText", null, typeof(Text), typeof(BottleScoreText)));
        GameObject transition = Make("BeerTransition", null, typeof(Animator), typeof(BeerTransition));
        roots.Add(transition);
        roots.Add(Make("JoyStick", null, typeof(JoyStick)));
        roots.Add(Make("Prestart", null, typeof(Prestart)));

        // The UI adds nothing to roots: the canvas and the forms exist only as registered prefabs.
        BuildUI();
        return roots.ToArray();
    }

    // The root canvas and every form that the game opens.
    static void BuildUI()
    {
        GameObject canvas = Make(UFUIDefine.ROOT_CANVAS_NAME, null, typeof(Canvas));
        // 1080 by 1920, the size a copy of this canvas reports through UFUIManager.GetCanvasSize.
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        foreach (string container in new[] { UFUIDefine.NORMAL_CONTAINER_NAME, UFUIDefine.FIXED_CONTAINER_NAME,
            UFUIDefine.POPUP_CONTAINER_NAME, UFUIDefine.TOAST_CONTAINER_NAME })
            Child<RectTransform>(canvas, container);
        // This is the path from which UFUIManager.Awake loads and instantiates the root canvas.
        Prefab(UFUIDefine.ROOT_CANVAS_PREFAB_PATH + "/" + UFUIDefine.ROOT_CANVAS_NAME, canvas);

        // MenuForm's own Awake sets its name, type and animation, so only its fields are filled
        // here. GameEndForm and BeerSelectForm below work the same way.
        GameObject menu = Form(UIFormName.MenuForm, typeof(MenuForm));
        MenuForm menuForm = menu.GetComponent<MenuForm>();
        menuForm.startButton = Child<Button>(menu, "StartButton");
        menuForm.settingButton = Child<Button>(menu, "SettingButton");
        menuForm.beerButton = Child<Button>(menu, "BeerButton");
        Make("BG", menu.transform, typeof(Image), typeof(BGChange), typeof(BGAdjust));
        Register(menu);

        // A plain UIFormBase has no Awake that sets these values, so they are set on the prefab.
        // The result is a Fixed form with a Fade animation. Because it is OpenOnly,
        // UFUIManager.CloseUIForm hides it without any animation.
        GameObject logo = Form(UIFormName.LogoForm, typeof(UIFormBase));
        UIFormBase logoForm = logo.GetComponent<UIFormBase>();
        logoForm.uiFormName = UIFormName.LogoForm;
        logoForm.uiFormType = UIFormType.Fixed;
        logoForm.animationType = UIFormAnimationType.Fade;
        logoForm.animationMode = UIFormAnimationMode.OpenOnly;
        Child<Image>(logo, "Logo");
        Register(logo);

        GameObject setting = Form(UIFormName.SettingForm, typeof(SettingForm));
        SettingForm settingForm = setting.GetComponent<SettingForm>();
        settingForm.closeButton = Child<Button>(setting, "CloseButton");
        settingForm.soundButton = Switch(setting, "SoundButton");
        settingForm.musicButton = Switch(setting, "MusicButton");
        settingForm.channelButton = Child<Button>(setting, "ChannelButton");
        settingForm.aggreementButton = Child<Button>(setting, "AgreementButton");
        Register(setting);

        // Two popup pages that differ only in name. Their animationMode is left at its default,
        // and each page's text shows its enum name, for example ChannelForm.
        foreach (UIFormName name in new[] { UIFormName.ChannelForm, UIFormName.AgreementForm })
        {
            GameObject page = Form(name, typeof(UIFormBase));
            UIFormBase pageForm = page.GetComponent<UIFormBase>();
            pageForm.uiFormName = name;
            pageForm.uiFormType = UIFormType.Popup;
            pageForm.animationType = UIFormAnimationType.Slide;
            Child<Text>(page, "Text").text = name.ToString();
            Register(page);
        }

        GameObject end = Form(UIFormName.GameEndForm, typeof(GameEndForm));
        GameEndForm endForm = end.GetComponent<GameEndForm>();
        endForm.scoreText = Child<Text>(end, "ScoreText");
        endForm.bestMark = Make("BestMark", end.transform);
        endForm.restartButton = Child<Button>(end, "RestartButton");
        Register(end);

        // The Button on the unit's root also serves as selectButton.
        GameObject unit = Make("BeerUnit", null, typeof(Button), typeof(BeerUnit));
        BeerUnit beerUnit = unit.GetComponent<BeerUnit>();
        beerUnit.selectButton = unit.GetComponent<Button>();
        beerUnit.beerImage = Child<Image>(unit, "BeerImage");
        beerUnit.selectedImage = Child<Image>(unit, "SelectedImage");
        beerUnit.mask = Make("Mask", unit.transform);
        beerUnit.lockIcon = Make("LockIcon", unit.transform);
        beerUnit.degreeText = Child<Text>(unit, "DegreeText");
        beerUnit.unlockButton = Child<Button>(unit, "UnlockButton");
        beerUnit.shareButton = Child<Button>(unit, "ShareButton");
        beerUnit.specialUnlockGo = Make("SpecialUnlock", unit.transform);
        beerUnit.purchaseButton = Child<Button>(unit, "PurchaseButton");
        beerUnit.purchaseButton.gameObject.AddComponent<Image>();
        Prefab("Prefabs/UI/BeerUnit", unit);

        GameObject select = Form(UIFormName.BeerSelectForm, typeof(BeerSelectForm));
        BeerSelectForm selectForm = select.GetComponent<BeerSelectForm>();
        // The form holds the BeerUnit component itself rather than a path, so Instantiate copies
        // the whole unit object once per beer.
        selectForm.beerUnitPrefab = beerUnit;
        selectForm.content = Child<RectTransform>(select, "Content");
        selectForm.closeButton = Child<Button>(select, "CloseButton");
        Register(select);
    }

    static GameObject Form(UIFormName name, Type script)
    {
        // The object is named after the enum value, which Register later parses back. Because
        // CanvasGroup is added here, UIFormBase.OnAwake finds it and does not add a second one.
        GameObject form = Make(name.ToString(), null, typeof(RectTransform), typeof(CanvasGroup), script);
        form.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        return form;
    }

    static void Register(GameObject form)
    {
        // Turns the object name back into a UIFormName, for example "MenuForm" into
        // UIFormName.MenuForm, and registers the form at GetUIFormPath of that value, the same
        // path ShowUIForm loads. A name that is not an enum member makes Enum.Parse throw.
        Prefab(UFUIDefine.GetUIFormPath((UIFormName)Enum.Parse(typeof(UIFormName), form.name)), form);
    }
}
