// The settings window, the skins store and the ads.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Shorthands read at call time, so they follow whatever objects the current boot created.
    /// </summary>
    static WindowSettings Settings => Managers.windowManager.windowSettings;
    static AdScript Ads => Player.adScript;

    /// <summary>
    /// Returns the value after the first screen line for this path, or null when no such line is
    /// shown; a null then fails the Equal with the expected text in the message.
    /// </summary>
    static string Text(string path)
    {
        // "text" is padded to the width of the longest kind tag, so the prefix needs those three
        // spaces.
        string line = GameHost.Screen().FirstOrDefault(l => l.StartsWith("text   " + path + ": "));
        return line?.Substring(("text   " + path + ": ").Length);
    }

    // From the game's menu into the settings; each handler changes its setting, and the language
    // change reaches the quest shown in the HUD through Messenger.
    [Fact]
    public void SettingsChangeLanguageGraphicsViewDistanceUIScaleAndSound()
    {
        Play();
        Wait(4);
        int quest = Managers.questManager.questSpawner.curQuest.helpImageId;
        // The game starts in language 1 here; the HUD quest name is checked again in language 0
        // after the switch.
        Assert.Equal(LanguageScript.questNames[1, quest], Text("WindowGame/QuestName"));
        GameHost.Click("WindowGame.MenuButton");
        GameHost.Click("WindowMenu.SettingsButton");

        // Language 0 is the one whose settings title reads "Settings".
        GameHost.Click("WindowSettings.ChangeLanguageButton", "0");
        Assert.Equal("Settings", Text("WindowSettings/TitleText"));
        GameHost.Click("WindowSettings.ChangeGraphicButton", "2");
        Assert.Equal(2, QualitySettings.masterTextureLimit);
        GameHost.Slide("ViewDistanceSlider", 0.2f);
        // The slider value becomes the LOD bias as is; the fog range is pinned at two points, 0.2
        // giving 0 to 56 and 0.8 giving 40 to 184.
        Assert.Equal((0.2f, 0f, 56f), (QualitySettings.lodBias, RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));
        GameHost.Slide("ViewDistanceSlider", 0.8f);
        Assert.Equal((40f, 184f), (RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));
        GameHost.Slide("UIScaleSlider", 1f);
        // The far end of the UI scale, 1, gives 1600x900; 0 gives 800x450, as the next test
        // checks.
        Assert.Equal(new Vector2(1600, 900), Settings.canvasScaler.referenceResolution);
        GameHost.Slide("SoundSlider", 0.25f);
        Assert.Equal(0.25f, AudioListener.volume);

        GameHost.Click("WindowSettings.BackClose");
        Assert.True(Managers.windowManager.windowMenuObject.activeSelf);
        GameHost.Click("WindowMenu.BackClose");
        Assert.Equal(LanguageScript.questNames[0, quest], Text("WindowGame/QuestName"));
        AssertNoExceptions();
    }

    // The chosen graphics, view distance, UI scale and sound are saved on quitting and applied at the next start.
    [Fact]
    public void SettingsAreAppliedAgainAtTheNextStart()
    {
        Boot();
        GameHost.Click("WindowMenu.SettingsButton");
        GameHost.Click("WindowSettings.ChangeGraphicButton", "1");
        GameHost.Slide("ViewDistanceSlider", 0.8f);
        GameHost.Slide("UIScaleSlider", 0f);
        GameHost.Slide("SoundSlider", 0.5f);
        // The settings are written on quitting, so the second boot can only have them from what
        // was saved.
        GameHost.Quit();

        Boot();
        // Gives the start-up code one tick to apply the saved values.
        Wait(0.1f);
        Assert.Equal(1, QualitySettings.masterTextureLimit);
        Assert.Equal((0.8f, 184f), (QualitySettings.lodBias, RenderSettings.fogEndDistance));
        GameHost.Click("WindowMenu.SettingsButton");
        // The slider is shown with two decimals.
        Assert.Contains("slider WindowSettings/ViewDistanceSlider: 0.80", GameHost.Screen());
        Assert.Equal(new Vector2(800, 450), Settings.canvasScaler.referenceResolution);
        Assert.Equal(0.5f, AudioListener.volume);
        AssertNoExceptions();
    }

    // In the game's menu, the store is browsed to the storm skin, bought with stored acorns and
    // selected; the squirrel then runs faster.
    [Fact]
    public void ASkinBoughtWithAcornsAndSelectedGivesItsBonusInGame()
    {
        Play();
        Player.houses[0].curFood = 20;
        Player.houses[1].curFood = 20;
        GameHost.Click("WindowGame.MenuButton");
        GameHost.Click("WindowMenu.SkinsButton");
        Wait(0.1f);
        // Five steps from the first skin land on the storm skin.
        for (int i = 0; i < 5; i++)
        {
            GameHost.Click("WindowStore.NextSkinButton");
        }
        // Its price is 30 acorns, and both houses hold 20, so 40 - 30 leaves the 10 checked next.
        Assert.Equal("30", Text("WindowStore/SkinCornBuyButton/SkinCornBuyText"));
        GameHost.Click("WindowStore.SkinCornBuyButton");
        Assert.Equal(" x 10", Text("WindowStore/CornAmountText"));
        Assert.Contains("button WindowStore/SkinSelectButton", GameHost.Screen());
        GameHost.Click("WindowStore.SkinSelectButton", "skin_storm");
        GameHost.Click("WindowStore.BackClose");
        GameHost.Click("WindowMenu.BackClose");

        Vector3 start = Player.playerScript.transform.position;
        GameHost.Hold("W", 1);
        float run = Vector3.Distance(start, Player.playerScript.transform.position);
        Assert.Equal(9f, Player.playerMove.moveSpeed);
        // At 9 units a second, more than 8 in one second of holding W shows the bonus is in use.
        Assert.True(run > 8f, "ran " + run);
        AssertNoExceptions();
    }

    // Bought and selected in the main menu, the acorns come off the saved houses and the bonus is put on
    // when the forest loads.
    [Fact]
    public void ASkinSelectedInTheMainMenuIsPutOnWhenTheForestLoads()
    {
        Play();
        Player.houses[0].curFood = 20;
        Player.houses[1].curFood = 20;
        // Quitting saves the houses' acorns so the main-menu store can spend them.
        GameHost.Quit();
        Boot();
        GameHost.Click("WindowMenu.SkinsButton");
        Wait(0.1f);
        for (int i = 0; i < 5; i++)
        {
            GameHost.Click("WindowStore.NextSkinButton");
        }
        GameHost.Click("WindowStore.SkinCornBuyButton");
        Assert.Equal(" x 10", Text("WindowStore/CornAmountText"));
        GameHost.Click("WindowStore.SkinSelectButton", "skin_storm");
        GameHost.Click("WindowStore.BackClose");

        PlayFromMenu();
        Assert.Equal(9f, Player.playerMove.moveSpeed);
        // The price comes off the houses themselves: 20 + 20 - 30 = 10.
        Assert.Equal(10, Player.houses[0].curFood + Player.houses[1].curFood);
        AssertNoExceptions();
    }

    // Buying by video: the video asked for never plays here, so the skin stays locked; once the test says
    // the video was watched, the skin is unlocked (and ads are off).
    [Fact]
    public void ASkinBoughtByVideoIsUnlockedOnlyWhenTheVideoWasWatched()
    {
        Boot();
        GameHost.Click("WindowMenu.SkinsButton");
        Wait(0.1f);
        // With no Next clicks this is the first skin, skin_ace.
        GameHost.Click("WindowStore.SkinBuyButton");
        // Leaves time for a reward callback; none must come while no video was watched.
        Wait(1);
        Assert.False(Managers.windowManager.windowStore.purchaser.skinsState["skin_ace"]);
        Assert.DoesNotContain("button WindowStore/SkinSelectButton", GameHost.Screen());

        // Returns true only when a video was pending, which proves the click asked for one.
        Assert.True(CallAndroidHelper.WatchVideoForTest());
        Assert.True(Managers.windowManager.windowStore.purchaser.skinsState["skin_ace"]);
        Assert.False(Ads.adEnable);
        Assert.Contains("button WindowStore/SkinSelectButton", GameHost.Screen());
        AssertNoExceptions();
    }

    static GameObject AdWindow => Managers.windowManager.windowAdObject;
    static GameObject GameWindow => Managers.windowManager.windowGameObject;

    // An ad is due (AdScript's timer ran out; the rewarded video too if asked); the squirrel walks into
    // house 0 and sleeps in its nest; the sleep's block screen passes.
    void SleepIntoAnAdBreak(bool rewardedDue = false)
    {
        Play();
        // Marks an ad as due without waiting out AdScript's timer.
        Ads.adPause = true;
        if (rewardedDue)
        {
            Ads.rewardedStartTimer = 1;
        }
        // The door of house 0, then its nest below; each spot needs its own SpecialButton click.
        Teleport(new Vector3(0, 0, 10));
        GameHost.Click("WindowGame.SpecialButton");
        Wait(0.1f);
        Teleport(new Vector3(0, -30, 13));
        GameHost.Click("WindowGame.SpecialButton");
        // Long enough for the sleep and its block screen to end.
        Wait(5.5f);
    }

    // After the sleep the ad window counts down its two minutes, then the game comes back.
    [Fact]
    public void TheAdBreakAfterSleepCountsDownThenReturnsToTheGame()
    {
        SleepIntoAnAdBreak();
        Assert.True(AdWindow.activeSelf);
        Assert.False(GameWindow.activeSelf);
        // The countdown shows minutes and unpadded seconds; this accepts the full two minutes or
        // the first ten seconds of the count.
        Assert.Matches(@"^(2:0|1:5\d)$", Text("WindowAd/AdTime"));

        // Moving the start back by a whole interval makes the countdown end on its next check
        // instead of two minutes later.
        Ads.startPauseSystemTime -= (long)Ads.blockInterval;
        Wait(1.5f);
        Assert.False(AdWindow.activeSelf);
        Assert.True(GameWindow.activeSelf);
        Assert.False(Player.sleeping);
        Wait(2);
        Assert.False(Managers.windowManager.blockScreen.gameObject.activeSelf);
        AssertNoExceptions();
    }

    // After a death the ad break comes only from level 2 (levelToDeathAds), and not every time
    // (adsCount % adsFrequency == 0 skips one); without it the squirrel respawns straight away.
    [Theory]
    [InlineData(1, 1, false)]
    [InlineData(2, 1, true)]
    [InlineData(2, 3, false)]
    public void TheAdBreakAfterDeathDependsOnLevelAndFrequency(int level, int adsCount, bool adShown)
    {
        Play();
        Player.level = level;
        Ads.adsCount = adsCount;
        Ads.CheckAdsEnable();
        // With no food left, hunger takes the last health point.
        Player.curHungry = 0;
        Player.curHealth = 1;
        // Long enough to die and, with no ad break, to respawn as well, so isDead stays true only
        // while the ad window holds the squirrel.
        Wait(9);
        Assert.Equal(1, Player.analyticsScript.deaths);
        Assert.Equal(adShown, Player.isDead);
        Assert.Equal(adShown, AdWindow.activeSelf);
        Assert.Equal(!adShown, GameWindow.activeSelf);
        AssertNoExceptions();
    }

    // The ad window offers the rewarded video once it is due; asked for, it never plays here and pays
    // nothing; when the test says it was watched, 20 acorns and 100 exp are given.
    [Fact]
    public void TheRewardedVideoPaysOnlyWhenWatched()
    {
        SleepIntoAnAdBreak(rewardedDue: true);
        Assert.Contains("button WindowAd/RewardedAdsPanel/WatchAdButton", GameHost.Screen());
        GameHost.Click("AdScript.AdShow");
        Wait(1);
        // The click alone must pay nothing: no acorns in house 0 and still level 1.
        Assert.Equal((0, 1), (Player.houses[0].curFood, Player.level));

        Assert.True(CallAndroidHelper.WatchVideoForTest());
        // The 100 exp fill level 1's 100-point bar exactly, giving level 2.
        Assert.Equal((20, 2), (Player.houses[0].curFood, Player.level));
        AssertNoExceptions();
    }
}
