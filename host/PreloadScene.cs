// Host: builds the Preload scene: the "Managers" object carrying every manager (with the quest prefabs under it)
// and the "Canvas" holding every window, inactive at start, with their inspector fields set.
using System;
using UnityEngine;
using UnityEngine.UI;
using Telranex;
using static SceneKit;

/// <summary>
/// Builds the startup scene: a Managers object with the manager scripts wired to each other, and a
/// Canvas with seven window objects holding the texts, images, buttons and sliders their scripts
/// use. Build creates both roots, adds and fills the managers, then hands the window manager, the
/// ads script and the canvas to BuildCanvas, which creates each window object and calls its
/// builder. Every window text goes through WindowText, which also stores it in
/// WindowManager.windowsText at its LanguageScript column. The Canvas is switched on before
/// Managers, so the managers come on last, with the windows and fields already in place.
/// </summary>
public static class PreloadScene
{
    // Quest classes in helpImageId order (ChildGrowQuest shows 17 and 18), FindHome first.
    static readonly Type[] questTypes =
    {
        typeof(FindHome), typeof(CraftNest), typeof(Sleep), typeof(Hungry), typeof(HuntSquirrelQuest), typeof(CollectFood),
        typeof(WifeQuest), typeof(ChildQuest), typeof(GoldCornQuest), typeof(ExploreQuest), typeof(RepairNestQuest),
        typeof(HuntMouseQuest), typeof(HuntSnakeQuest), typeof(CollectBerryQuest), typeof(CollectCornQuest),
        typeof(CollectMushroomQuest), typeof(ThirstQuest), typeof(ChildGrowQuest), typeof(WinterPrepareQuest),
        typeof(GetWarmQuest), typeof(HuntBadgerQuest), typeof(IceCornQuest)
    };

    // Store skins in PlayerManager.Equip's order, with their acorn prices (0: not sold for acorns).
    static readonly string[] skinNames =
    {
        "skin_ace", "skin_gray", "skin_druid", "skin_gold", "skin_pink", "skin_storm", "skin_terminator", "skin_simple", "skin_ice"
    };
    /// <summary>
    /// Parallel to skinNames, nine entries. For example, skin_gray costs 15 acorns and skin_storm
    /// 30.
    /// </summary>
    static readonly int[] skinCornPrices = { 0, 15, 25, 0, 20, 30, 0, 0, 0 };

    public static void Build()
    {
        // The Canvas root is made first and Managers next; neither is switched on until all their
        // fields are filled.
        GameObject canvasObj = Root("Canvas", Vector3.zero);
        GameObject managersObj = Root("Managers", Vector3.zero);

        // The managers share the one object. The FPS script also sits there and is handed to
        // AnalyticsScript by field name.
        Managers managers = Add<Managers>(managersObj);
        PlayerManager player = Add<PlayerManager>(managersObj);
        WindowManager windows = Add<WindowManager>(managersObj);
        QuestManager quests = Add<QuestManager>(managersObj);
        QuestSpawner spawner = Add<QuestSpawner>(managersObj);
        SeasonManager seasons = Add<SeasonManager>(managersObj);
        SoundManager sounds = Add<SoundManager>(managersObj);
        Add<SaveManager>(managersObj);
        Add<ItemManager>(managersObj);
        Add<ChildManager>(managersObj);
        AdScript ads = Add<AdScript>(managersObj);
        GPScript gp = Add<GPScript>(managersObj);
        Achievements achievements = Add<Achievements>(managersObj);
        AnalyticsScript analytics = Add<AnalyticsScript>(managersObj);
        Set(analytics, "fpsScript", Add<DG_FPS>(managersObj));

        // PlayerManager is linked to the ad, GP, achievement and analytics scripts on the same
        // object, and the player starts at the origin.
        player.adScript = ads;
        player.gpScript = gp;
        player.achieveScript = achievements;
        player.analyticsScript = analytics;
        player.playerStartPos = Vector3.zero;
        player.useCheckSum = true;
        // A heap meal is 10 acorns worth this much hunger and health each; the code's 10 would ask for more room
        // than a 100-point bar has, so the house could never feed the squirrel.
        player.foodFromHeapMultiplier = 2;
        // Three textures each for the frozen body and the frozen wings.
        player.freezeStats.freezeBodyTextures = Textures(3);
        player.freezeStats.freezeWingsTextures = Textures(3);

        // Two season scenes, as many as the season clip and volume arrays below have.
        seasons.seasonScenes = new[] { "Main", "Winter" };

        // Fill puts a fresh value from the factory in each slot: 24 clips at volume 1, and 2
        // season clips at 0.5.
        Set(sounds, "clips", Fill(new AudioClip[24], () => new AudioClip()));
        Set(sounds, "volumes", Fill(new float[24], () => 1f));
        Set(sounds, "seasonClips", Fill(new AudioClip[2], () => new AudioClip()));
        Set(sounds, "seasonVolumes", Fill(new float[2], () => 0.5f));

        // The holder starts inactive, so the quest components below it stay inactive in the
        // hierarchy and do not run as live objects.
        GameObject prefabs = Child(managersObj, "QuestPrefabs", false);
        GameObject[] questObjs = new GameObject[questTypes.Length];
        float[] chances = new float[questTypes.Length];
        for (int i = 0; i < questTypes.Length; i++)
        {
            // Each quest object is named after its class and carries one component of that class.
            questObjs[i] = Child(prefabs, questTypes[i].Name);
            questObjs[i].AddComponent(questTypes[i]);
            // FindHome, first in the array, gets chance 1; every other quest gets 0.5.
            chances[i] = i == 0 ? 1f : 0.5f;
        }
        quests.questPrefabs = questObjs;
        // The same array serves as QuestManager's prefabs and as its help objects.
        Set(quests, "questHelpersObj", questObjs);
        Set(spawner, "questSpawnChances", chances);

        BuildCanvas(canvasObj, windows, ads);

        // The Canvas comes on before Managers, so the managers start with the windows already
        // present.
        canvasObj.SetActive(true);
        managersObj.SetActive(true);
    }

    static void BuildCanvas(GameObject canvasObj, WindowManager wm, AdScript ads)
    {
        wm.canvas = canvasObj.AddComponent<Canvas>();
        CanvasScaler scaler = canvasObj.AddComponent<CanvasScaler>();
        // The UI is laid out for 1280 by 720; WindowSettings later gets this same scaler.
        scaler.referenceResolution = new Vector2(1280, 720);
        canvasObj.AddComponent<CanvasGroup>();
        canvasObj.AddComponent<CanvasInitializer>();

        // The texts ChangeLanguage fills from LanguageScript.windowTexts, by column.
        wm.windowsText = new Text[LanguageScript.windowTexts.GetLength(1)];

        // Each window starts inactive. The builders below fill their objects and return the
        // scripts WindowManager keeps.
        wm.windowMenuObject = Child(canvasObj, "WindowMenu", false);
        wm.windowGameObject = Child(canvasObj, "WindowGame", false);
        wm.windowAdObject = Child(canvasObj, "WindowAd", false);
        wm.windowStoreObject = Child(canvasObj, "WindowStore", false);
        wm.windowLoadingObject = Child(canvasObj, "WindowLoading", false);
        wm.windowQuestObject = Child(canvasObj, "WindowQuestHelp", false);
        wm.windowSettingsObject = Child(canvasObj, "WindowSettings", false);

        wm.windowMenu = BuildMenu(wm.windowMenuObject, wm, ads);
        wm.windowGame = BuildGame(wm.windowGameObject, wm);
        wm.windowAd = BuildAd(wm.windowAdObject, wm, ads);
        wm.windowStore = BuildStore(wm.windowStoreObject, wm);
        wm.windowLoading = BuildLoading(wm.windowLoadingObject, wm);
        wm.windowQuest = BuildQuestHelp(wm.windowQuestObject, wm);
        wm.windowSettings = BuildSettings(wm.windowSettingsObject, wm, scaler);
    }

    // A text of windowsText (column index of LanguageScript.windowTexts).
    static Text WindowText(WindowManager wm, int index, GameObject parent, string name)
    {
        // Starts with row 0 of its column as the text. For example, index 3 becomes the Skins
        // button label and windowsText[3]. An index beyond the table's columns throws.
        Text text = Text(parent, name, LanguageScript.windowTexts[0, index]);
        wm.windowsText[index] = text;
        return text;
    }

    static WindowMenu BuildMenu(GameObject go, WindowManager wm, AdScript ads)
    {
        WindowMenu menu = Add<WindowMenu>(go);
        // The last two arguments name the script and the handler the button stands for; Play
        // stands for WindowMenu.BackClose.
        Button play = Button(go, "PlayButton", menu, "BackClose");
        wm.playButtonText = Text(play.gameObject, "PlayButtonText", "Play");
        Button(go, "SettingsButton", menu, "SettingsButton");
        WindowText(wm, 3, Button(go, "SkinsButton", menu, "SkinsButton").gameObject, "SkinsButtonText");
        Button(go, "QuitButton", menu, "QuitButton");
        menu.achievementButton = Button(go, "AchievementButton", menu, "AchievementsButton");
        menu.leaderbordButton = Button(go, "LeaderboardButton", menu, "LeaderbordButton");

        // The menu's level text starts at 1.
        menu.levelText = Text(go, "LevelText", "1");
        menu.cornAmountText = Text(go, "CornAmountText");
        menu.goldCornAmountText = Text(go, "GoldCornAmountText");
        menu.iceCornAmountText = Text(go, "IceCornAmountText");

        // The remove-ads panel: a button with no handler given here, and window texts 1 and 2.
        menu.removeAdsPanelObj = Child(go, "RemoveAdsPanel");
        menu.removeAdsButton = Button(menu.removeAdsPanelObj, "RemoveAdsButton");
        WindowText(wm, 1, menu.removeAdsPanelObj, "RemoveAdsText");
        WindowText(wm, 2, menu.removeAdsPanelObj, "SkinFreeText");

        menu.rewardedAdsPanelObj = Child(go, "RewardedAdsPanel");
        // The rewarded-ad button stands for AdScript.RewardedAdShow. Texts 4 to 6 are its title,
        // acorn and experience lines; text 0 sits in the separate info panel.
        Button(menu.rewardedAdsPanelObj, "RewardedAdsButton", ads, "RewardedAdShow");
        WindowText(wm, 4, menu.rewardedAdsPanelObj, "RewardedTitleText");
        WindowText(wm, 5, menu.rewardedAdsPanelObj, "RewardedAcornsText");
        WindowText(wm, 6, menu.rewardedAdsPanelObj, "RewardedExpText");
        GameObject rewardedTextPanel = Child(go, "RewardedAdsTextPanel");
        menu.rewardedAdsText = Text(rewardedTextPanel, "RewardedAdsText");
        WindowText(wm, 0, rewardedTextPanel, "RewardedInfoText");

        menu.exceptionText = Text(go, "ExceptionText");
        Set(menu, "seasonProgressBar", Image(go, "SeasonProgressBar", true));
        Set(menu, "curSeasonImage", Image(go, "CurSeasonImage"));
        Set(menu, "nextSeasonImage", Image(go, "NextSeasonImage"));
        // Two season sprites for the current and next season images.
        Set(menu, "seasonsImage", Sprites(2));

        menu.errorPanelObj = Child(go, "ErrorPanel");
        menu.errorText = Text(menu.errorPanelObj, "ErrorText");

        // The other games' panels, which Awake hides.
        WindowText(wm, 28, Child(go, "MouseSim - panel"), "MouseSimText");
        WindowText(wm, 29, Child(go, "AntTrip - panel"), "AntTripText");
        return menu;
    }

    static WindowGame BuildGame(GameObject go, WindowManager wm)
    {
        WindowGame game = Add<WindowGame>(go);

        // The loading screen inside the game window starts hidden.
        game.loadingScreenObj = Child(go, "LoadingScreen", false);
        game.adviceText = Text(game.loadingScreenObj, "AdviceText");

        // Health, hunger and sleep each get a bar and a one-second border animation; health and
        // hunger also get an anim bar.
        GameObject health = Child(go, "Health");
        Set(game, "healthBar", Image(health, "HealthBar", true));
        Set(game, "healthBarAnim", Image(health, "HealthBarAnim", true));
        Set(game, "healthBorderAnim", Animation(Child(health, "HealthBorder"), 1f));
        GameObject hungry = Child(go, "Hungry");
        Set(game, "hungryBar", Image(hungry, "HungryBar", true));
        Set(game, "hungryBarAnim", Image(hungry, "HungryBarAnim", true));
        Set(game, "hungryBorderAnim", Animation(Child(hungry, "HungryBorder"), 1f));
        GameObject sleep = Child(go, "Sleep");
        Set(game, "sleepBar", Image(sleep, "SleepBar", true));
        Set(game, "sleepBorderAnim", Animation(Child(sleep, "SleepBorder"), 1f));

        // The exp UI_Bar's two images also go to WindowGame's own expBar fields, so both names
        // point at the same images.
        game.expBarUI = Bar(go, "ExpBar", "Exp", true);
        Set(game, "expBar", game.expBarUI.mainFillImage);
        Set(game, "expBarAnim", game.expBarUI.animFillImage);
        Set(game, "levelText", Text(go, "LevelText", "1"));
        // The freeze bar adds a one-second alarm animation on its own child.
        UI_Bar freeze = Bar(go, "FreezeBar", "Freeze", true);
        freeze.alarmAnimation = Animation(Child(freeze.gameObject, "FreezeAlarm"), 1f);
        Set(game, "freezeBar", freeze);
        game.childBarOutside = Bar(go, "ChildBarOutside", "ChildProgress", false);
        game.childBarOutside.mainFillImage.fillAmount = 0;   // WindowGame only ever raises this bar
        game.childBarOutside.animFillImage.fillAmount = 0;

        // WindowManager holds the enemy bar object, which starts hidden; its bar images go to
        // WindowGame.
        wm.enemyHealthBarObj = Child(go, "EnemyBar", false);
        game.enemyHealthBar = Image(wm.enemyHealthBarObj, "EnemyHealthBar", true);
        game.enemyHealthBarAnim = Image(wm.enemyHealthBarObj, "EnemyHealthBarAnim", true);
        wm.enemyHealthName = Text(wm.enemyHealthBarObj, "EnemyName");

        GameObject levelUp = Child(go, "LevelUpPanel", false);
        Text(levelUp, "LevelUpText");
        Set(game, "levelUpPanel", levelUp);
        // A two-second animation on the hidden level-up panel.
        Set(game, "levelUpAnim", Animation(levelUp, 2f));

        game.questName = Text(go, "QuestName");
        game.questProgress = Text(go, "QuestProgress");
        game.questReward = Text(go, "QuestReward");
        game.questHelpOpen = Button(go, "QuestHelpButton", game, "QuestHelpOpen");
        // The quest help and quest cancel buttons start disabled.
        game.questHelpOpen.interactable = false;
        game.questHelpOpenAnimation = Animation(game.questHelpOpen.gameObject, 1f);
        wm.questCancelButton = Button(go, "QuestCancelButton", game, "QuestCancelButton");
        wm.questCancelButton.interactable = false;

        game.houseNestPanel = Child(go, "HouseNestPanel", false);
        game.houseNestText = Text(game.houseNestPanel, "HouseNestText");
        game.actionProgressObj = Child(go, "ActionProgress", false);
        game.actionProgressBar = Image(game.actionProgressObj, "ActionProgressBar", true);
        game.actionProgressText = Text(game.actionProgressObj, "ActionProgressText");
        game.aggroText = WindowText(wm, 23, Child(go, "AggroPanel", false), "AggroText");

        // The special buttons start hidden. Their icon is the Image read off the button object,
        // chosen from eight and two sprites.
        wm.specialButton = Button(go, "SpecialButton", game, "SpecialButton").gameObject;
        wm.specialButton.SetActive(false);
        game.curSpecialImage = wm.specialButton.GetComponent<Image>();
        game.specialImages = Sprites(8);
        wm.childSpecialButton = Button(go, "ChildSpecialButton", game, "ChildSpecialButton").gameObject;
        wm.childSpecialButton.SetActive(false);
        game.curChildSpecialImage = wm.childSpecialButton.GetComponent<Image>();
        game.childSpecialImages = Sprites(2);

        wm.pickButton = Button(go, "PickButton", game, "PickButton");
        wm.pickButtonText = Text(wm.pickButton.gameObject, "PickButtonText");
        game.pickSprites = Sprites(2);
        wm.eatButton = Button(go, "EatButton", game, "EatButton");
        // Nothing to pick up or eat until PlayerScript.UpdateButtons says so.
        wm.pickButton.interactable = false;
        wm.eatButton.interactable = false;
        Button(go, "AttackButton", game, "AttackButton");
        Button(go, "JumpButton", game, "JumpButton");
        Button(go, "MenuButton", game, "MenuButton");

        game.childCallButton = Button(go, "ChildCallButton", game, "ChildCallButton");
        game.childUncallButton = Button(go, "ChildUncallButton", game, "ChildUncallButton");
        game.childEatButton = Button(go, "ChildEatButton", game, "ChildEatButton");
        // The drink button also stands for ChildSpecialButton.
        game.childDrinkButton = Button(go, "ChildDrinkButton", game, "ChildSpecialButton");
        // All four child buttons start hidden.
        foreach (Button b in new[] { game.childCallButton, game.childUncallButton, game.childEatButton, game.childDrinkButton })
        {
            b.gameObject.SetActive(false);
        }
        game.childNeedSprites = Sprites(8);
        game.childGrowScreenBlock = Child(go, "ChildGrowScreen", false);
        game.childGrowScreenImages = new[] { Image(game.childGrowScreenBlock, "ChildGrowImage0"), Image(game.childGrowScreenBlock, "ChildGrowImage1") };
        WindowText(wm, 27, game.childGrowScreenBlock, "ChildGrownText");

        // The home marker in the game window starts hidden.
        wm.homeImage = Image(go, "HomeImage");
        wm.homeImage.gameObject.SetActive(false);
        wm.text = Text(go, "InfoText");
        wm.message = Text(go, "MessageText");

        // The block screen fades over the game; its text panel and the advice are its children.
        wm.blockScreen = Image(go, "BlockScreen");
        // Fully transparent black, inactive until a fade shows it.
        wm.blockScreen.color = new Color(0, 0, 0, 0);
        wm.blockScreen.gameObject.SetActive(false);
        Set(game, "blockScreenText", Text(Child(wm.blockScreen.gameObject, "BlockTextPanel"), "BlockScreenText"));
        GameObject advice = Child(wm.blockScreen.gameObject, "BlockAdvice", false);
        Set(game, "blockAdviceObj", advice);
        Set(game, "blockAdviceText", WindowText(wm, 24, advice, "BlockAdviceText"));
        return game;
    }

    // A HUD bar: the UI_Bar object with its main and anim fill images.
    public static UI_Bar Bar(GameObject parent, string name, string fill, bool active)
    {
        // The active flag chooses whether the bar starts shown; ChildBarOutside is built hidden.
        // The fill names are the prefix plus Fill and FillAnim, such as ExpFill and ExpFillAnim.
        GameObject go = Child(parent, name, active);
        UI_Bar bar = Add<UI_Bar>(go);
        bar.mainFillImage = Image(go, fill + "Fill", true);
        bar.animFillImage = Image(go, fill + "FillAnim", true);
        return bar;
    }

    static WindowAd BuildAd(GameObject go, WindowManager wm, AdScript ads)
    {
        WindowAd ad = Add<WindowAd>(go);
        ad.adTime = Text(go, "AdTime");
        ad.rewardedAdsPanelObj = Child(go, "RewardedAdsPanel");
        // WatchAdButton stands for AdScript.AdShow.
        Button(ad.rewardedAdsPanelObj, "WatchAdButton", ads, "AdShow");
        string[] names = { "BannerText", "WaitText", "ActionsText", "OrText", "OrText2", "FullViewText", "RemoveBannerText", "SkinFreeText" };
        // Eight texts in the order of names, stored at windowsText 7 to 14; for example, OrText2
        // is 7 + 4 = 11.
        for (int i = 0; i < names.Length; i++)
        {
            WindowText(wm, 7 + i, go, names[i]);
        }
        // Texts 25 and 26 lie outside that run and are set one by one.
        WindowText(wm, 25, go, "AdvertisementText");
        WindowText(wm, 26, go, "NoSkipText");
        return ad;
    }

    static WindowStore BuildStore(GameObject go, WindowManager wm)
    {
        WindowStore store = Add<WindowStore>(go);
        // The Purchaser sits on the store window itself.
        store.purchaser = Add<Purchaser>(go);
        Set(store, "cornAmountText", Text(go, "CornAmountText"));
        Set(store, "goldCornAmountText", Text(go, "GoldCornAmountText"));
        Set(store, "iceCornAmountText", Text(go, "IceCornAmountText"));

        Button cornBuy = Button(go, "SkinCornBuyButton", store, "SkinCornBuyButton");
        Set(store, "skinCornBuyButton", cornBuy);
        Set(store, "skinCornBuyText", Text(cornBuy.gameObject, "SkinCornBuyText"));

        // The video-buy panels, with the child paths WindowStore.Awake looks up.
        GameObject dollar = Child(go, "DollarPanel");
        GameObject dollarSimple = Child(go, "DollarPanelSimple");
        Set(store, "dollarPanelObj", dollar);
        Set(store, "dollarPanelSimpleObj", dollarSimple);
        // Both video-buy panels get the same button layout from DollarButton.
        Set(store, "skinBuyButton", DollarButton(dollar, store));
        Set(store, "skinBuySimpleButton", DollarButton(dollarSimple, store));
        WindowText(wm, 15, dollar, "RemoveBannerText");

        // The select, next and previous buttons are built with no handler given here.
        Button select = Button(go, "SkinSelectButton");
        Set(store, "skinSelectButton", select);
        WindowText(wm, 16, select.gameObject, "SelectText");
        GameObject inStock = Child(go, "InStock");
        Set(store, "inStockObj", inStock);
        WindowText(wm, 17, inStock, "InStockText");
        Set(store, "skinImage", Image(go, "SkinImage"));
        Set(store, "skinDescription", Text(go, "SkinDescription"));
        Button(go, "NextSkinButton");
        Button(go, "PrevSkinButton");
        Button(go, "BackButton", store, "BackClose");

        // Names, prices, sprites and both texture sets are parallel arrays of nine entries.
        store.skinNames = skinNames;
        store.skinCornPrices = skinCornPrices;
        Set(store, "skinSprites", Sprites(skinNames.Length));
        store.skinBodyTextures = Textures(skinNames.Length);
        store.skinWingsTextures = Textures(skinNames.Length);
        // Index 7, skin_simple, is selected at start.
        store.curSkinSelected = Array.IndexOf(skinNames, "skin_simple");
        // The jump bonus in PlayerMove's per-step jump units (the squirrel's jumpSpeed is 0.25 per step).
        store.ace_JumpInc = 0.1f;
        return store;
    }

    static Button DollarButton(GameObject panel, WindowStore store)
    {
        // Stands for WindowStore.SkinBuyButton; its text and icon are children of the button.
        Button button = Button(panel, "DollarSkinBuyButton", store, "SkinBuyButton");
        Text(button.gameObject, "DollarSkinBuyButtonText");
        Image(button.gameObject, "DollarIcon");
        return button;
    }

    static WindowLoading BuildLoading(GameObject go, WindowManager wm)
    {
        WindowLoading loading = Add<WindowLoading>(go);
        // The loading screen starts hidden; the progress panel gets a one-second animation.
        GameObject screen = Child(go, "LoadingScreen", false);
        Set(loading, "loadingScreen", screen);
        Set(loading, "curAdviceImage", Image(screen, "AdviceImage"));
        Set(loading, "curAdviceText", Text(screen, "AdviceText"));
        GameObject progress = Child(go, "ProgressPanel");
        Set(loading, "progressPanelObj", progress);
        Set(loading, "_animation", Animation(progress, 1f));
        wm.resumeButton = Button(go, "ResumeButton", loading, "BackClose");
        // The resume button starts hidden; WindowLoading also keeps its object.
        wm.resumeButton.gameObject.SetActive(false);
        Set(loading, "resumeButtonObj", wm.resumeButton.gameObject);

        // Every advice, in the order of the Advice enum (one text each in LanguageScript.adviceTexts).
        loading.adviceQueue = (WindowLoading.Advice[])Enum.GetValues(typeof(WindowLoading.Advice));
        // One sprite per column of LanguageScript.adviceTexts.
        Set(loading, "adviceSprites", Sprites(LanguageScript.adviceTexts.GetLength(1)));
        return loading;
    }

    static WindowQuestHelp BuildQuestHelp(GameObject go, WindowManager wm)
    {
        WindowQuestHelp help = Add<WindowQuestHelp>(go);
        WindowText(wm, 22, go, "TitleText");
        Set(help, "helpImage1", Image(go, "HelpImage1"));
        Set(help, "helpImage2", Image(go, "HelpImage2"));
        help.questHelpDescription = Text(go, "QuestHelpDescription");
        // Both help sprite sets get one entry per column of questDescriptions.
        int count = LanguageScript.questDescriptions.GetLength(1);
        Set(help, "questHelpSprites1", Sprites(count));
        Set(help, "questHelpSprites2", Sprites(count));
        Button(go, "BackButton", help, "BackClose");
        return help;
    }

    static WindowSettings BuildSettings(GameObject go, WindowManager wm, CanvasScaler scaler)
    {
        WindowSettings settings = Add<WindowSettings>(go);
        WindowText(wm, 18, go, "TitleText");
        // Three graphics buttons and two language buttons, with no handler given here.
        Set(settings, "graphicButtons", new[] { Button(go, "GraphicButton0"), Button(go, "GraphicButton1"), Button(go, "GraphicButton2") });
        GameObject language = Child(go, "LanguagePanel");
        WindowText(wm, 19, language, "LanguageText");
        Set(settings, "languageButtons", new[] { Button(language, "LanguageButton0"), Button(language, "LanguageButton1") });
        // Each slider names its WindowSettings handler, the one GameHost.Slide reaches through On
        // Value Changed.
        Set(settings, "viewDistanceSlider", Slider(go, "ViewDistanceSlider", settings, "ChangeViewDistanceButton"));
        WindowText(wm, 20, go, "UIScaleText");
        Set(settings, "uiScaleSlider", Slider(go, "UIScaleSlider", settings, "ChangeUIScaleButton"));
        WindowText(wm, 21, go, "VolumeText");
        Set(settings, "soundSlider", Slider(go, "SoundSlider", settings, "ChangeSoundStatusButton"));
        // Both sizes are 16:9 like the 1280 by 720 reference: from 800 by 450 up to 1600 by 900.
        settings.minResolution = new Vector2(800, 450);
        settings.maxResolution = new Vector2(1600, 900);
        // This is the same scaler the Canvas carries.
        settings.canvasScaler = scaler;
        Button(go, "BackButton", settings, "BackClose");
        return settings;
    }
}
