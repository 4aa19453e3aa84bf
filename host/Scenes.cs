// The game's two scenes built in code, as the engine would load them from their assets: "Loading" and "GamePlay".
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using SkinType = SSSkin.SSSkinType;

/// <summary>
/// RegisterAll must run before SceneRegistry.LoadScene is asked for either scene. Both builders
/// share the static prefabs root, and each build replaces it.
/// </summary>
public static class Scenes
{
    // Screen pixels are world units: x from -720 to 720 around the camera, y from 0 to 1572.
    public const int ScreenWidth = 1440, ScreenHeight = 1572;

    // The skins: title (the object's name), type, description, price in diamonds or goal, locked.
    static readonly (string title, SkinType type, string description, int price, bool locked)[] SkinTable =
    {
        ("Plankton", SkinType.Classic, "", 0, false),
        ("Random", SkinType.RandomGameItem, "Play a random plankton", 0, false),
        ("Fartman", SkinType.AchievementItem, "Eat 10 cherries", 10, true),
        ("Snitch", SkinType.AchievementItem, "Eat 20 blue jellies", 20, true),
        ("The Witch", SkinType.AchievementItem, "Eat 500 orbs", 500, true),
        ("Laser", SkinType.AchievementItem, "Eat 2000 orbs", 2000, true),
        ("Grumpy Plankton", SkinType.AchievementItem, "Eat 100 fur balls", 100, true),
        ("Morgan Plankton", SkinType.AchievementItem, "Score 50", 50, true),
        ("Planktons vs Zombies", SkinType.AchievementItem, "Score 100", 100, true),
        ("Stephan Plankton", SkinType.AchievementItem, "Score 150", 150, true),
        ("Phill Gates", SkinType.IAPItem, "1000 gems", 0, true),
        ("Rodrigo", SkinType.IAPItem, "250 gems", 0, true),
        ("Fuzzy P.", SkinType.IAPItem, "Two lives", 0, true),
        ("Joan Plankoway", SkinType.IAPItem, "Remove Ads", 0, true),
        ("Kiano East", SkinType.IAPItem, "Gem Doubler!", 0, true),
        ("Wingman", SkinType.AchievementItem, "Unlock everything", 1, true),
        ("Borscht", SkinType.GameItem, "", 25, true),
        ("Hairy Plankton", SkinType.GameItem, "", 50, true),
        ("Dark Vader", SkinType.GameItem, "", 75, true),
        ("David Plankton", SkinType.GameItem, "", 100, true),
        ("Dragon Mall P", SkinType.GameItem, "", 150, true),
        ("Plankstone", SkinType.GameItem, "", 200, true),
        ("PP8", SkinType.GameItem, "Videos give 10 gems", 250, true),
        ("Bubble Plankton", SkinType.GameItem, "", 300, true),
        ("Princess Plankton", SkinType.GameItem, "", 400, true),
        ("Sailor Plankton", SkinType.GameItem, "", 500, true),
        ("King Plankton", SkinType.GameItem, "Videos give 15 gems", 750, true),
        ("Coming Soon", SkinType.ComingSoon, "More planktons soon", 0, true),
    };

    /// <summary>
    /// Sound gives each of these its name, its tag and its clip's name, so every sound object is
    /// tagged with its own name.
    /// </summary>
    static readonly string[] SoundTags =
    {
        "BackGroundGameplaySound", "RodrigoBGSound", "PacManBackGroundSound", "EatOrbSound", "EatDiamondSound",
        "PacManOrbSound", "JellyFishDeathSound", "PlanktonDeathSound", "HolySound", "JellyCreationSound", "AteAllJellies",
        "NewRecordSound", "MonsterEvolveSound", "MonsterDevolveSound", "ShopSlideSound", "ShopUnlockSound",
        "ShopLockedSound", "PlayClickSound", "RodrigoJellySound",
    };

    /// <summary>
    /// The inactive root that holds the templates of the scene being built. After GamePlay builds,
    /// it points at that scene's root, while the Loading root lives on through DontDestroyOnLoad.
    /// </summary>
    static Transform prefabs;

    public static void RegisterAll()
    {
        // Each builder runs only when its scene is loaded by name.
        SceneRegistry.Register("Loading", BuildLoading);
        SceneRegistry.Register("GamePlay", BuildGamePlay);
    }

    static void BuildLoading()
    {
        // The camera comes first so the screen size is set before anything else is made.
        MainCamera();
        prefabs = Prefabs();
        // Kept: the ads manager instantiates the poster canvas from here after the game scene has opened.
        UnityEngine.Object.DontDestroyOnLoad(prefabs.gameObject);

        // These managers sit under the inactive prefabs root, so they stay asleep; only dal,
        // prefsSaver and ads reach InitScript below.
        GameObject dal = Obj("DAL", prefabs);
        dal.AddComponent<DAL>();
        GameObject prefsSaver = Obj("ExtendedPlayerPrefs", prefabs);
        prefsSaver.AddComponent<ExtendedPlayerPrefsBehaviour>();

        GameObject ads = Obj("AdsManager", prefabs);
        AdsManager adsManager = ads.AddComponent<AdsManager>();
        adsManager.banner = Obj("BannerManager", prefabs).AddComponent<BannerManager>();
        // A bare object, used only as the prefab field of the script below.
        GameObject leadboltDevice = Obj("AppTrackerAndroid", prefabs);
        LeadboltScript leadbolt = Obj("Leadbolt", prefabs).AddComponent<LeadboltScript>();
        leadbolt.AndroidPrefab = leadboltDevice;
        PosterLoader poster = Obj("PosterLoader", prefabs).AddComponent<PosterLoader>();
        GameObject canvas = Obj("PortraitPosterCanvas", prefabs);
        Obj("Poster", canvas.transform, "Poster").AddComponent<Image>();
        // Each poster button is tagged with its own name.
        Btn("PosterOk", canvas.transform).gameObject.tag = "PosterOk";
        Btn("PosterCancle", canvas.transform).gameObject.tag = "PosterCancle";
        poster._portraitPosterCanvas = canvas;
        // Each entry pairs a component with its provider enum through Provider. The poster loader
        // serves as the cross-promotion entry.
        adsManager.interProviders = new[]
        {
            Provider(Obj("InMobi", prefabs).AddComponent<MyInMobiManager>(), AdsManager.Providers.InMobi),
            Provider(leadbolt, AdsManager.Providers.Leadbolt),
            Provider(Obj("MoPub", prefabs).AddComponent<MoPubInterstitialManager>(), AdsManager.Providers.MoPub),
            Provider(Obj("AdMob", prefabs).AddComponent<AdMobManager>(), AdsManager.Providers.AdMob),
            Provider(poster, AdsManager.Providers.CrossPromotion),
        };
        RewardedVideoManager video = Obj("RewardedVideoManager", prefabs).AddComponent<RewardedVideoManager>();
        // Given an object with no components.
        video.SupersonicManager = Obj("SupersonicEvents", prefabs);
        adsManager.videoManager = video;

        // InitScript and the loading objects are scene roots, not templates, so they run when the
        // scene wakes.
        InitScript init = Obj("InitScript", null).AddComponent<InitScript>();
        init.initObjects = new[] { dal, prefsSaver, ads };

        GameObject loadingCanvas = Obj("LoadingCanvas", null);
        LoadingManagerScript loading = Obj("LoadingManager", null).AddComponent<LoadingManagerScript>();
        loading.LoadingCanvas = loadingCanvas;
        // Program polls ProgressPercent and ProgressText by name during loading, so renaming
        // either stops its progress output.
        loading.ProgressPercentGameObject = Label("ProgressPercent", loadingCanvas.transform, "0%").gameObject;
        loading.ProgressTextGameObject = Label("ProgressText", loadingCanvas.transform, "").gameObject;
        loading.loadingBar = Obj("LoadingBar", loadingCanvas.transform).AddComponent<Image>();
        // The bar starts empty.
        loading.loadingBar.fillAmount = 0;
        AudioSource music = Sound("MenuBGSound", null);
        loading.MenuBackGroundMusic = music.gameObject;

        // The menu music starts as soon as the scene is built, before LoadingManagerScript runs.
        music.Play();
    }

    /// <summary>
    /// Builds the templates under a fresh prefabs root first, then the scene objects that refer to
    /// them.
    /// </summary>
    static void BuildGamePlay()
    {
        MainCamera();
        prefabs = Prefabs();
        GameObject floater = Floater("ScoreFloater"), enemyFloater = Floater("EnemyScoreFloater");
        GameObject jelly = Jelly("Jelly", "Enemy", typeof(EnemyController));
        // Built like the plain jelly; it differs only in controller type, tag and the extra
        // FollowTarget.
        GameObject boss = Jelly("JellyBoss", "EnemyBoss", typeof(EnemyBossController));
        boss.AddComponent<FollowTarget>();
        GameObject orb = Pickup("Orb", "Orb", typeof(OrbController)), diamond = Pickup("Diamond", "Diamond", typeof(LargeDiamond));
        GameObject cherry = Pickup("Cherry", "Switch", typeof(Collectable)), ice = Pickup("Ice", "Ice", typeof(IceController));
        // The skins are templates too, made before the store and its helpers are given the list.
        List<SSSkin> skins = Skins();

        Obj("Globals", null).AddComponent<Globals>();
        Transform sounds = Obj("Sounds", null).transform;
        foreach (string tag in SoundTags)
            Sound(tag, sounds);
        // The only sound whose clip name, "new orb", differs from its tag.
        GameObject soundManager = Sound("SoundManager", sounds, "new orb").gameObject;
        soundManager.AddComponent<CharacterSounds>().CharacterClips = new[] { new AudioClip { name = "Rodrigo" }, new AudioClip { name = "Fartman" } };
        Obj("ReleaseManager", null).AddComponent<ReleaseManager>();
        Obj("PiruetManager", null).AddComponent<PiruetManager>();
        Obj("SpriteManager", null).AddComponent<SpriteManager>().OrbSprites = new[]
        {
            Art("MorganOrb"), Art("Orb"), Art("StephanOrb"), Art("ZombieOrb"), Art("PhillGatesOrb"), Art("FurBall"),
        };
        Obj("ColorManager", null).AddComponent<ColorManager>();
        Obj("ExitScript", null).AddComponent<ExitScript>();

        // World: the background, the plankton and the dying plankton. The stand-in has no joints, so the swipes move
        // the plankton itself and its hinge (the joint's anchor, which PlayerEventHandler resets) is a child of it.
        GameObject backParticles = Obj("BackParticles", null);
        backParticles.AddComponent<ParticleSystem>();
        backParticles.AddComponent<ChangeColorTo>();
        GameObject blur = Obj("BGBlur", null);
        Draw(blur, "BGBlur");
        blur.AddComponent<ChangeColorTo>();
        GameObject bottomHalf = Obj("BottomHalf", null);
        Draw(bottomHalf, "BottomHalf");
        GameObject newRecord = Obj("NewRecord", null);
        // The record banner starts hidden, with its particles as a child.
        Draw(newRecord, "NewRecord").enabled = false;
        Obj("NewRecordParticles", newRecord.transform).AddComponent<ParticleSystem>();
        GameObject player = Player();
        Obj("PlanktonHinge", player.transform, "PlanktonHinge");
        GameObject electricJelly = Obj("ElectricJelly", null);
        Draw(electricJelly, "ElectricJelly").enabled = false;
        // Kept for the clip events and behaviour added further down.
        Animator electricAnimator = electricJelly.AddComponent<Animator>();

        // UI
        // The canvas: its origin at the screen's centre, scaled from the 1920 high layout the menus' tweens use.
        Transform ui = Obj("Canvas", null).transform;
        // Puts the canvas origin at world (0, 786), the middle of the 1572 high screen.
        ui.position = new Vector3(0, ScreenHeight / 2f);
        // 0.82 is close to 1572 / 1920 ≈ 0.819, so the 1920 layout fits the screen: a local y of
        // 870 lands at 786 + 870 × 0.82 ≈ 1499.
        ui.localScale = new Vector3(0.82f, 0.82f, 1);
        Text title = Label("PlanktonsTitle", ui, "Planktons");
        title.transform.localPosition = new Vector3(0, 870);
        GameObject menu = Obj("Menu", ui, "MainMenu", typeof(CanvasGroup));
        menu.transform.localPosition = new Vector3(0, 36);
        GameObject gameOver = Label("ScoreGameOver", ui, "0").gameObject;
        // Local y 2000 puts it at world 786 + 1640 = 2426, above the top, and it also starts
        // inactive.
        gameOver.transform.localPosition = new Vector3(0, 2000);
        gameOver.SetActive(false);
        Text bestGameOver = Label("BestScoreGameOver", gameOver.transform, "");
        GameObject hud = Obj("GameplayHUD", ui);
        hud.SetActive(false);
        Text score = Label("GameScore", hud.transform, "0");
        Label("BestLabel", hud.transform, "Best");
        Text best = Label("BestScoreGameplay", Obj("BestScore", hud.transform).transform, "0");
        GameObject tutorial = Label("Tutorial", ui, "Tap below to start, swipe below to move").gameObject;
        tutorial.SetActive(false);
        GameObject pleaseWait = Label("PleaseWait", ui, "Please wait...").gameObject;
        pleaseWait.SetActive(false);
        Text diamonds = Label("DiamondScore", ui, "0", "DiamondScore");
        // World x = 500 × 0.82 = 410, inside the ±720 half-width, and y ≈ 1508, so the count is on
        // screen.
        diamonds.transform.localPosition = new Vector3(500, 880);
        Obj("DiamondIcon", diamonds.transform, "DiamondScoreImage", typeof(Image), typeof(Animator));
        Text planktonsCount = Label("PlanktonsCount", ui, "", "PlanktonsCount");
        // Mirrors the diamond count: world x -410.
        planktonsCount.transform.localPosition = new Vector3(-500, 880);
        Obj("PlanktonsIcon", planktonsCount.transform, null, typeof(Image));
        GameObject achievement = Obj("AchievementBanner", ui);
        achievement.AddComponent<Image>().enabled = false;
        GameObject opacityPacMan = Obj("OpacityPacMan", ui, null, typeof(Image));
        opacityPacMan.SetActive(false);
        // The revive button carries its cost and seconds labels as children and starts hidden.
        GameObject timer = Btn("TimerButton", ui).gameObject;
        ReviveTimer reviveTimer = timer.AddComponent<ReviveTimer>();
        reviveTimer.CostText = Label("ReviveCost", timer.transform, "");
        reviveTimer.SecondsText = Label("ReviveSeconds", timer.transform, "");
        timer.SetActive(false);
        Image unlockIndicator = Obj("UnlockIndicator", ui).AddComponent<Image>();

        // The skin store
        GameObject storeManager = Obj("SSManager", null);
        // Its Start sets up the store before the restore button's Start re-applies purchases to it.
        storeManager.AddComponent<InitAvatarShop>();
        // Tagged with its own name.
        GameObject holder = Obj("ShopHolder", ui, "ShopHolder");
        // Made with a RectTransform; the casts to RectTransform for the slider and SkinsPanel
        // would throw on a plain Transform.
        GameObject slider = Obj("SkinSlider", holder.transform, "SliderPanel", true, typeof(CanvasGroup), typeof(ScrollRect));
        // The scroll area: the screen's width and a band around the skins.
        ((RectTransform)slider.transform).sizeDelta = new Vector2(1952, 500);
        SSSlider ssSlider = slider.AddComponent<SSSlider>();
        RectTransform skinsPanel = (RectTransform)Obj("SkinsPanel", slider.transform, null, true).transform;
        // The GameStateController tag is what Program waits for to end loading.
        GameObject menuObject = Obj("GameStateController", null, "GameStateController");
        MenuManager menuManager = menuObject.AddComponent<MenuManager>();

        // The main menu's ten buttons, in the order GetMenuButtons reads them
        GameObject moreGames = MenuButton("MoreGamesButton", menu, false);
        moreGames.AddComponent<MoreGamesFeaturing>();
        RemoveAdsButtonScript removeAds = MenuButton("RemoveAdsButton", menu, true).AddComponent<RemoveAdsButtonScript>();
        removeAds.RemoveAds = IAPProductEnum.RemoveAds;
        removeAds.MoreGamesSprite = Art("MoreGames");
        Click(removeAds.gameObject, removeAds.ButtonClicked);
        InviteButtonScript invite = MenuButton("ShareButton", menu, false).AddComponent<InviteButtonScript>();
        Click(invite.gameObject, invite.ButtonClicked);
        // Gets no click script; only its ElasticButton and image.
        MenuButton("SoundButton", menu, true);
        // The play button is the store's action button (Play, Buy or Disabled for the centred skin).
        GameObject playButton = Btn("PlayButton", menu.transform).gameObject;
        // Tagged ActionButton, in addition to its name.
        playButton.tag = "ActionButton";
        SSCustomActionButton action = playButton.AddComponent<SSCustomActionButton>();
        playButton.AddComponent<BreathingButton>();
        // The three sprites, in order: Play, Buy, Disabled.
        action.SS_ButtonSprites = new[] { Art("Play"), Art("Buy"), Art("Disabled") };
        Click(playButton, action.Action);
        RestoreIAPButtonScript restore = MenuButton("RestorePurchasesButton", menu, true).AddComponent<RestoreIAPButtonScript>();
        Click(restore.gameObject, restore.ButtonClicked);
        Leaderboard(MenuButton("LeaderboardButton", menu, true));
        // Not a MenuButton, so it has no ElasticButton; it starts hidden.
        GameObject unlockAll = Btn("UnlockAllButton", menu.transform, menuManager.UnlockCharacters).gameObject;
        unlockAll.SetActive(false);
        Leaderboard(MenuButton("GameOverLeaderboardButton", menu, false));
        GameObject giftButton = MenuButton("GiftButton", menu, false);
        // The ready icon shows once the gift is ready.
        Obj("GiftReady", giftButton.transform, null, typeof(Image)).SetActive(false);
        // A label next to the gift's two hidden images.
        Label("GiftTimer", giftButton.transform, "");
        Obj("GiftDiamonds", giftButton.transform, null, typeof(Image)).SetActive(false);
        GiftButtonScript gift = giftButton.AddComponent<GiftButtonScript>();
        // The gift shows its reward with the same floater template the game uses.
        gift.ScoreFloaterPrefab = floater;
        Click(giftButton, gift.ButtonClick);

        // The gems menu (one of its two shops shows, by PL_Prefs.ActiveShop) and its enter and exit buttons
        GameObject gemShop = Obj("GemShop", ui, null, typeof(CanvasGroup));
        // Local y -1406 scaled by 0.82 puts the gems menu at world 786 − 1153 ≈ −367, below the
        // screen.
        GameObject gemsMenu = Obj("GemsMenu", gemShop.transform, "GemsLayer", typeof(CanvasGroup));
        gemsMenu.transform.localPosition = new Vector3(0, -1406);
        // The name of each pack button joins the shop name and the enum name, for example
        // "Shop1Gems250", which the click command can use.
        GemsShop(gemsMenu, "Shop1", IAPProductEnum.Gems100, IAPProductEnum.Gems250, IAPProductEnum.Gems1000);
        GemsShop(gemsMenu, "Shop2", IAPProductEnum.Gems100, IAPProductEnum.Gems500, IAPProductEnum.Gems1000);
        GameObject enterGems = Btn("EnterGemsButton", gemShop.transform, () => menuManager.EnterGemsPurchaseMenu(false)).gameObject;
        GameObject exitGems = Btn("ExitGemsButton", gemShop.transform, menuManager.ExitGemsMenu).gameObject;
        // Tapping the diamond count opens the gems menu, as EnterGemsButton does; both pass false.
        Button diamondButton = diamonds.gameObject.AddComponent<Button>();
        diamondButton.onClick.AddListener(() => menuManager.EnterGemsPurchaseMenu(false));
        RewardedVideoButtonScript videoScript = Btn("RewardedVideoButton", diamonds.transform).gameObject.AddComponent<RewardedVideoButtonScript>();
        // Listeners run in the order added: ButtonClicked, then RewardedVideoShown.
        Click(videoScript.gameObject, videoScript.ButtonClicked, menuManager.RewardedVideoShown);
        videoScript.gameObject.SetActive(false);


        // A plain object here; it becomes a button further down, once the menu animator exists.
        GameObject home = Obj("HomeButton", ui);
        home.SetActive(false);
        // A child of the game-over score, so it shows and hides with it.
        Btn("ReplayButton", gameOver.transform, menuManager.RestartGame);
        GameObject godModeButton = Btn("GodModeButton", ui).gameObject;
        GodMode godMode = godModeButton.AddComponent<GodMode>();
        godMode.ButtonsImages = new[] { Art("GodModeOn"), Art("GodModeOff") };
        // ButtonClicked-style order: OnButtonClicked runs first, then the player's GodModeSwitch.
        Click(godModeButton, godMode.OnButtonClicked, player.GetComponent<PlayerController>().GodModeSwitch);

        // The store's slider, arrows, texts, lock and particles
        ssSlider.SSSlider_PlaneType = SSSlider.SSSlider_PlaneTypes.Horizontal;
        // On drops the event data, so each slider handler is called with no arguments.
        EventTrigger sliderEvents = slider.AddComponent<EventTrigger>();
        On(sliderEvents, EventTriggerType.BeginDrag, ssSlider.StartDrag);
        On(sliderEvents, EventTriggerType.EndDrag, ssSlider.EndDrag);
        On(sliderEvents, EventTriggerType.PointerDown, ssSlider.OnFingerDown);
        On(sliderEvents, EventTriggerType.Drag, ssSlider.OnMoved);
        On(sliderEvents, EventTriggerType.PointerClick, ssSlider.OnClick);
        Btn("LeftArrow", holder.transform, ssSlider.DoLeftButton);
        Btn("RightArrow", holder.transform, ssSlider.DoRightButton);
        SSTitle ssTitle = Obj("SkinTitle", holder.transform).AddComponent<SSTitle>();
        ssTitle.SSTitle_Text = Label("SkinTitleText", ssTitle.transform, "");
        SSDescription ssDescription = Obj("SkinDescription", holder.transform).AddComponent<SSDescription>();
        ssDescription.SSDescription_Text = Label("SkinDescriptionText", ssDescription.transform, "");
        SSCurrency ssCurrency = Obj("SkinPrice", holder.transform).AddComponent<SSCurrency>();
        ssCurrency.SSCurrency_Text = Label("SkinPriceText", ssCurrency.transform, "");
        GameObject storeLock = Obj("SkinLock", holder.transform, null, typeof(Image));

        // Added after InitAvatarShop on the same object. All its fields are set here, before the
        // scene wakes.
        SSManager store = storeManager.AddComponent<SSManager>();
        store.SS_Holder = holder;
        store.SS_SliderInfo = new SSManager.SSSliderInfo
        {
            SS_SliderHolder = ssSlider, SS_PlaneType = SSSlider.SSSlider_PlaneTypes.Horizontal, SS_SliderPanel = skinsPanel,
            SS_SliderLerpSpeed = 10, SS_SliderDragType = SSManager.SSDragType.Constrained,
            SS_SliderInertia = SSManager.SSIntertiaType.Medium, SS_PivotType = SSManager.SSPivotType.Center,
        };
        store.SS_CurrencyInfo = new SSManager.SSCurrencyInfo
        {
            SS_Currency = ssCurrency, SS_CurrencyImageObject = Obj("SkinPriceImage", holder.transform).AddComponent<Image>(),
        };
        store.SS_TitleInfo = new SSManager.SSTitleInfo { SS_Title = ssTitle, SS_Title_DynamicColor = true };
        store.SS_DescriptionInfo = new SSManager.SSDescriptionInfo
        {
            SS_Description = ssDescription,
            SS_DescriptionImageObject = Obj("SkinDescriptionImage", holder.transform).AddComponent<Image>(),
        };
        store.SS_Lock = storeLock.AddComponent<SSLock>();
        store.SS_ForceLastSkin = true;
        store.SS_ParticleSystem = Obj("UnlockParticles", holder.transform).AddComponent<ParticleSystem>();
        store.skinsArr = skins;
        // Spacing between skins on the slider.
        store.SS_SkinDistance = 400;
        // The prefs key the store reads the diamond balance under.
        store.SS_CurrencyPrefsName = "Diamond";
        // The backup and unlock helpers share the store's skin list rather than a copy of the
        // table.
        storeManager.AddComponent<SkinsPrefsBackup>().skinsList = skins;
        storeManager.AddComponent<SSCharacterUnlock>().imgBlinkingSkin = unlockIndicator;

        // The game
        GameObject gameManagerObject = Obj("GameManager", null, "GameManager");
        GameManager gameManager = gameManagerObject.AddComponent<GameManager>();
        // Enemies in the order plain jelly, boss; collectables in the order orb, diamond, cherry,
        // ice.
        gameManager.Enemies = new[] { jelly, boss };
        gameManager.Collectables = new[] { orb, diamond, cherry, ice };
        // EnterMainMenu is the GameStateController object itself.
        gameManager.EnterMainMenu = menuObject;
        gameManager.ScoreFloater = floater;
        gameManager.EnemyScoreFloater = enemyFloater;
        gameManager.Tutorial = tutorial;
        gameManager.ScoreGameOver = gameOver.GetComponent<Text>();
        gameManager.goBestScoreGamePlay = best;
        gameManager.goBestScoreGameOver = bestGameOver;
        gameManager.GameScore = score;
        gameManager.tDiamondsScore = diamonds;
        gameManager.BackParticles = backParticles;
        gameManager.BGBlur = blur;
        gameManager.ShareBtn = invite.gameObject;
        GameManagerEventHandler gameEvents = gameManagerObject.AddComponent<GameManagerEventHandler>();
        gameEvents.BottomHalf = bottomHalf;
        gameEvents.BGBlur = blur;
        gameEvents.BackParticles = backParticles;
        gameEvents.OpacityPacMan = opacityPacMan;
        gameEvents.NewRecord = newRecord;
        gameEvents.tAchievementImage = achievement.GetComponent<Image>();
        gameEvents.tPlayerTransform = player.transform;

        // The menu; the GameStateController's "ExitMainMenu" and "RestartGame" clips end in LaunchGame.
        Animator menuAnimator = menuObject.AddComponent<Animator>();
        menuAnimator.AddEvent("ExitMainMenu", 0.5f, menuObject, "LaunchGame");
        menuAnimator.AddEvent("RestartGame", 0.5f, menuObject, "LaunchGame");
        // The home button plays the menu's "Home" clip, which ends in LaunchMainMenu.
        Btn(home, menuManager.BackToMainMenu, () => menuAnimator.SetTrigger("Home"));
        menuAnimator.AddEvent("Home", 0.9f, menuObject, "LaunchMainMenu");
        // Both electric-jelly clips end in LaunchGameOver on the menu object.
        electricAnimator.AddEvent("Disappear", 1f, menuObject, "LaunchGameOver");
        electricAnimator.AddEvent("DisappearElectric", 1f, menuObject, "LaunchGameOver");
        // The jelly left at the level end puts on maracas or a sombrero as it goes (its state's behaviour).
        electricAnimator.AddBehaviour("Disappear", new JellyBestScore());
        menuManager.DiamondButton = diamondButton;
        menuManager.PlanktonsTitle = title.transform;
        menuManager.ScoreGameOver = gameOver;
        // Given the whole HUD, not just the best-score label, so showing it shows score and best
        // together.
        menuManager.BestScoreGameplay = hud;
        menuManager.Menu = menu;
        menuManager.goGameManager = gameManagerObject;
        menuManager.Tutorial = tutorial;
        menuManager.SliderPanel = skinsPanel;
        menuManager.DiamondsCanvas = diamonds.gameObject;
        menuManager.PleaseWait = pleaseWait;
        menuManager.ScoreFloater = floater;
        menuManager.NewRecord = newRecord;
        menuManager.GemsMenu = gemsMenu;
        menuManager.ExitGemsButton = exitGems;
        menuManager.EnterGemsButton = enterGems;
        menuManager.RewardedVideoSprites = new[] { Art("Video15"), Art("Video10"), Art("Video5") };
        menuManager.PlanktonsCounter = planktonsCount.gameObject;
        menuManager.MoreGamesFeaturingButtonScript = moreGames.GetComponent<MoreGamesFeaturing>();
        menuManager.GemShopControl = gemShop.GetComponent<CanvasGroup>();
        menuManager.HomeButton = home;
        menuManager.UnlockAll = unlockAll;

        PlayerController playerController = player.GetComponent<PlayerController>();
        playerController.ScoreFloater = floater;
        playerController.JellyParticles = Particles("JellyParticles");
        playerController.TransformParticles = Particles("TransformParticles");
        playerController.ReviveParticles = Particles("ReviveParticles");
        // The player drops copies of the same diamond template the game spawns.
        playerController.DiamondPrefab = diamond;
        playerController.TimerButton = reviveTimer;
        SwipeManager swipes = player.GetComponent<SwipeManager>();
        swipes.Hinge = player;

        PlayerEventHandler playerEvents = Obj("PlayerEventHandler", null, "PlayerEventHandler").AddComponent<PlayerEventHandler>();
        playerEvents.Player = player;
        playerEvents.ElectricJelly = electricJelly;
        // Child indices follow the creation order in Player: 0 Eyes, 1 Electric, 2 Magnet, 3
        // PacManMagnet, 4 JellyMagnetOuter, then Shadow and ReviveFlash. PlanktonHinge comes last,
        // added after Player returns. Adding a child before index 4 in Player shifts all three.
        playerEvents.JellyMagnet = player.transform.GetChild(2);
        playerEvents.PacManMagnet = player.transform.GetChild(3);
        playerEvents.JellyMagnetOuter = player.transform.GetChild(4).gameObject;
    }

    // The plankton: its two colliders (0 for pac-man mode, 1 normal) and the children the scripts index.
    static GameObject Player()
    {
        // Starts at world (0, 500), in the lower part of the screen.
        GameObject player = Obj("Player", null, "Player");
        player.transform.position = new Vector3(0, 500);
        Draw(player, "Plankton");
        player.AddComponent<Rigidbody2D>();
        // Square triggers 260 and 200 units wide. They are given to both scripts in the same
        // order: pac-man first, normal second.
        PolygonCollider2D pacMan = Polygon(player, 130), normal = Polygon(player, 100);
        // Only the normal collider is on at start.
        pacMan.enabled = false;
        // The death clip ends in FinishedRevive.
        player.AddComponent<Animator>().AddEvent("Burn", 1f, player, "FinishedRevive");
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.pcCollider = new[] { pacMan, normal };
        player.AddComponent<SwipeManager>().pColliders = new[] { pacMan, normal };
        player.AddComponent<ReSkinAnimation>();
        Draw(Obj("Eyes", player.transform), "Eyes").gameObject.AddComponent<Animator>();
        GameObject electric = Obj("Electric", player.transform);
        Draw(electric, "Electric").enabled = false;
        electric.AddComponent<Animator>();
        GameObject magnet = Obj("Magnet", player.transform);
        // A 900 radius reaches past the 720 half-width, so the magnet covers the whole screen
        // width around the plankton.
        magnet.AddComponent<CircleCollider2D>().radius = 900;
        // Its own body, as the stand-in has no layer matrix: on the plankton's body its contacts would reach
        // PlayerController, which would eat every pickup within the radius (a cherry on a revive: pac-man mode).
        magnet.AddComponent<Rigidbody2D>();
        // Starts inactive.
        magnet.SetActive(false);
        Obj("PacManMagnet", player.transform);
        Obj("JellyMagnetOuter", player.transform);
        Draw(Obj("Shadow", player.transform), "Shadow");
        Draw(Obj("ReviveFlash", player.transform), "ReviveFlash").enabled = false;
        return player;
    }

    // A jelly: 0 eyes, 1 its event handler, 2 bubbles, 3 the launch light, 4 electric eyes.
    static GameObject Jelly(string name, string tag, Type controller)
    {
        // A template under prefabs, tagged for the scripts that look it up.
        GameObject jelly = Obj(name, prefabs, tag);
        Draw(jelly, "Jelly");
        jelly.AddComponent<Rigidbody2D>().mass = 100;
        // Unlike the pickups' colliders, this one is not a trigger, so jellies collide.
        jelly.AddComponent<CircleCollider2D>().radius = 70;
        jelly.AddComponent<Animator>();
        jelly.AddComponent<ChangeColorTo>();
        jelly.AddComponent<ReskinEnemy>();
        jelly.AddComponent<Respawn>();
        Draw(Obj("Eyes", jelly.transform), "JellyEyes").gameObject.AddComponent<Animator>();
        Obj("EventHandler", jelly.transform).AddComponent<EnemyEventHandler>();
        Draw(Obj("Bubbles", jelly.transform), "JellyBubbles").gameObject.AddComponent<Animator>();
        GameObject light = Obj("Light", jelly.transform);
        Draw(light, "JellyLight");
        GameObject electricEyes = Obj("ElectricEyes", jelly.transform);
        Draw(electricEyes, "JellyElectricEyes").enabled = false;
        electricEyes.AddComponent<Animator>();
        ((EnemyController)jelly.AddComponent(controller)).Light = light;
        return jelly;
    }

    static GameObject Pickup(string name, string tag, Type script)
    {
        GameObject pickup = Obj(name, prefabs, tag);
        // The pickup's name doubles as its sprite name.
        Draw(pickup, name);
        pickup.AddComponent<Rigidbody2D>().mass = 100;
        CircleCollider2D collider = pickup.AddComponent<CircleCollider2D>();
        collider.radius = 30;
        // A trigger, so pickups overlap the plankton rather than push it.
        collider.isTrigger = true;
        pickup.AddComponent(script);
        return pickup;
    }

    // The "+N" floater; its clip ends in FlushFloater.
    static GameObject Floater(string name)
    {
        GameObject floater = Obj(name, prefabs);
        floater.AddComponent<FloaterScript>();
        floater.AddComponent<Animator>().AddEvent("FloatScore", 1f, floater, "FlushFloater");
        // The label's name is the floater's name plus "Text".
        Label(name + "Text", floater.transform, "");
        return floater;
    }

    static GameObject Particles(string name)
    {
        GameObject particles = Obj(name, prefabs);
        particles.AddComponent<ParticleSystem>();
        return particles;
    }

    static List<SSSkin> Skins()
    {
        List<SSSkin> skins = new List<SSSkin>();
        // Titles cycle through the three colours by index: skin 0 teal, 1 yellow, 2 red, 3 teal
        // again. Descriptions always use the first colour and prices the second.
        Color32[] colors = { new Color32(88, 195, 189, 255), new Color32(255, 203, 5, 255), new Color32(241, 90, 90, 255) };
        for (int i = 0; i < SkinTable.Length; i++)
        {
            var row = SkinTable[i];
            // Made with a RectTransform and kept under prefabs as a template.
            GameObject skinObject = Obj(row.title, prefabs, null, true);
            skinObject.AddComponent<Image>().sprite = Art(row.title);
            // The lock child is active only for locked rows.
            Obj(row.title + "_Lock", skinObject.transform, null, typeof(SSSkinLock)).SetActive(row.locked);
            SSSkin skin = skinObject.AddComponent<SSSkin>();
            // A positive price or goal is shown as its number. A zero-priced IAP item shows
            // "$0.99". Any other zero-priced row gets an empty price, so its currency line is
            // inactive. The goal row with price 1 shows "1".
            string price = row.price > 0 ? row.price.ToString() : row.type == SkinType.IAPItem ? "$0.99" : "";
            skin.skinInfo = new SSSkin.SSSkinInfo
            {
                skinType = row.type,
                title = new SSSkin.SSSkinTitle { isActive = true, text = row.title, color = colors[i % colors.Length], fontSize = 60 },
                description = new SSSkin.SSSkinDescription { isActive = row.description != "", text = row.description, color = colors[0], fontSize = 40 },
                currency = new SSSkin.SSSkinCurrency { isActive = price != "", text = price, color = colors[1], fontSize = 50, value = row.price },
                skinLock = new SSSkin.SSSkinLockInfo { locked = row.locked },
            };
            skins.Add(skin);
        }
        return skins;
    }

    static void GemsShop(GameObject gemsMenu, string name, params IAPProductEnum[] packs)
    {
        GameObject shop = Obj(name, gemsMenu.transform);
        foreach (IAPProductEnum pack in packs)
        {
            // The shop holds one button per pack, each set to buy that pack on click.
            PurchaseConsumableItemScript buy = Btn(name + pack, shop.transform).gameObject.AddComponent<PurchaseConsumableItemScript>();
            buy.ConsumableItem = pack;
            Click(buy.gameObject, buy.ButtonClicked);
        }
    }

    static void Leaderboard(GameObject button)
    {
        LeaderboardButtonScript leaderboard = button.AddComponent<LeaderboardButtonScript>();
        leaderboard.AndroidLeaderboard = AndroidLeaderboards.PlanktonsLeaderboard;
        // The cast makes the listener the ButtonClicked member as seen from
        // BaseInternetButtonScript.
        Click(button, ((BaseInternetButtonScript)leaderboard).ButtonClicked);
    }

    // A button MenuManager.SwapButtons swaps: it carries an ElasticButton; the game-over ones start hidden.
    static GameObject MenuButton(string name, GameObject menu, bool shown)
    {
        GameObject button = Btn(name, menu.transform).gameObject;
        button.AddComponent<ElasticButton>();
        // Hidden buttons are the game-over ones until MenuManager swaps them in.
        button.SetActive(shown);
        return button;
    }

    static AdsManager.InterstitialProviders Provider(PromotionProvider provider, AdsManager.Providers name)
    {
        return new AdsManager.InterstitialProviders { managerObject = provider, nameEnum = name };
    }

    static void MainCamera()
    {
        // The screen is set before the camera reads it.
        Engine.SetScreen(ScreenWidth, ScreenHeight);
        GameObject cameraObject = Obj("Main Camera", null, "MainCamera");
        // The camera sits at y 786, half the height, with z -10 so it is in front of the scene at
        // z 0.
        cameraObject.transform.position = new Vector3(0, ScreenHeight / 2f, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        // An orthographic size of half the height shows y from 0 to 1572. At a 1440 by 1572
        // screen, x runs from -720 to 720.
        camera.orthographicSize = ScreenHeight / 2f;
    }

    static Transform Prefabs()
    {
        GameObject root = new GameObject("Prefabs");
        // Each call makes a new root; being inactive, the templates under it never run themselves.
        root.SetActive(false);
        return root.transform;
    }

    // A new object under parent, or a new scene root (SceneRegistry.LoadScene wakes the scene once it is built).
    static GameObject Obj(string name, Transform parent, string tag = null, params Type[] components)
    {
        return Obj(name, parent, tag, false, components);
    }

    static GameObject Obj(string name, Transform parent, string tag, bool rect, params Type[] components)
    {
        // With rect set, the RectTransform is part of construction, so the object never has a
        // plain Transform.
        GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
            // SetParent keeps the world position. Without these resets, a child of the 0.82-scaled
            // canvas would sit at the negative of its parent's offset with a scale of about 1.22.
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        if (tag != null)
            go.tag = tag;
        foreach (Type component in components)
            go.AddComponent(component);
        return go;
    }

    static Text Label(string name, Transform parent, string text, string tag = null)
    {
        Text label = Obj(name, parent, tag).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        return Btn(Obj(name, parent), onClick);
    }

    static Button Btn(GameObject go, params UnityAction[] onClick)
    {
        Image image = go.AddComponent<Image>();
        // Every button's sprite is named after its object.
        image.sprite = Art(go.name);
        Button button = go.AddComponent<Button>();
        button.image = image;
        Click(go, onClick);
        return button;
    }

    static void Click(GameObject go, params UnityAction[] onClick)
    {
        // Reuses an existing Button, so later calls add listeners rather than a second component.
        Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        foreach (UnityAction call in onClick)
            button.onClick.AddListener(call);
    }

    static void On(EventTrigger trigger, EventTriggerType type, UnityAction call)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        // Discards the event data so plain parameterless handlers can be attached.
        entry.callback.AddListener(data => call());
        trigger.triggers.Add(entry);
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static SpriteRenderer Draw(GameObject go, string sprite)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        return renderer;
    }

    static PolygonCollider2D Polygon(GameObject go, float half)
    {
        PolygonCollider2D collider = go.AddComponent<PolygonCollider2D>();
        // The corners of a square centred on the object, each half units from the centre on both
        // axes.
        collider.points = new[] { new Vector2(-half, -half), new Vector2(half, -half), new Vector2(half, half), new Vector2(-half, half) };
        collider.isTrigger = true;
        return collider;
    }

    static AudioSource Sound(string tag, Transform parent, string clip = null)
    {
        // The object is named and tagged alike, and its clip takes the given name or else the tag.
        AudioSource source = Obj(tag, parent, tag).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip ?? tag };
        return source;
    }
}
