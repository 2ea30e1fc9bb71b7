// Seasons: the season clock, the switch Main <-> Winter on sleeping in a house, winter cold and warmth,
// snow heaps dug for what they hide; gold and ice acorns picked up and counted in the menu and store.
using UnityEngine;
using UnityEngine.SceneManagement;
using Telranex;
using Xunit;

public class SeasonTests : GameTest
{
    static readonly Vector3 Entrance = LevelScenes.HousePositions[0];
    static readonly Vector3 NestSpot = Entrance + new Vector3(0, -30, 3);
    static SeasonManager Seasons => Managers.seasonManager;
    static ItemManager Items => Managers.itemManager;

    // Boots, sets the season (and level) in the menu and plays that season's scene as a player does.
    void PlaySeason(SeasonManager.Season season, int level = 1)
    {
        Boot();
        Seasons.curSeason = season;
        // nextSeason is always the other season, so a full clock switches scenes.
        Seasons.nextSeason = season == SeasonManager.Season.SUMMER ? SeasonManager.Season.WINTER : SeasonManager.Season.SUMMER;
        Player.level = level;
        PlayFromMenu();
        // Gives the scene time to finish loading before its name is checked.
        Wait(0.5f);
        Assert.Equal(Seasons.seasonScenes[(int)season], SceneManager.GetActiveScene().name);
    }

    // Every 30 s of play the summer clock adds 0.5 min times level / 20; the menu's bar shows the share filled.
    [Fact]
    public void TheSeasonClockFillsWhileTheGameIsPlayed()
    {
        PlaySeason(SeasonManager.Season.SUMMER, 10);
        Assert.Equal(0f, Seasons.curSeason_Cooldown_Mins);
        Assert.True(WaitFor(() => Seasons.curSeason_Cooldown_Mins > 0, 30));
        // One 30 s tick at level 10 adds 0.5 × 10 / 20 = 0.25 min.
        Assert.Equal(0.25f, Seasons.curSeason_Cooldown_Mins);
        GameHost.Click("WindowGame.MenuButton");
        // 0.25 min of a 30-minute summer interval gives a fill of 0.25 / 30.
        Assert.Equal(0.25f / 30f, Field<UnityEngine.UI.Image>(Windows.windowMenu, "seasonProgressBar").fillAmount, 4);
        AssertNoExceptions();
    }

    // Sleeping in a house with the clock not yet full wakes in the same scene; with it full, the other season's
    // scene loads (the clock starts over) and the squirrel wakes in its house there: Main -> Winter -> Main.
    [Fact]
    public void SleepingInAHouseWhenTheClockIsFullSwitchesMainAndWinter()
    {
        PlaySeason(SeasonManager.Season.SUMMER);
        Player.adScript.adEnable = false;   // ads removed: no ad break after the sleep
        // One minute short of full, so the sleep must leave the season and clock unchanged.
        Seasons.curSeason_Cooldown_Mins = Seasons.season_Interval_Min[0] - 1;
        SleepInTheHouse();
        Assert.Equal(SeasonManager.Season.SUMMER, Seasons.curSeason);
        Assert.Equal(Seasons.season_Interval_Min[0] - 1, Seasons.curSeason_Cooldown_Mins);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);

        foreach (SeasonManager.Season to in new[] { SeasonManager.Season.WINTER, SeasonManager.Season.SUMMER })
        {
            SeasonManager.Season from = Seasons.curSeason;
            // A clock exactly equal to the interval counts as full.
            Seasons.curSeason_Cooldown_Mins = Seasons.season_Interval_Min[(int)from];
            SleepInTheHouse();
            Assert.Equal(to, Seasons.curSeason);
            // The season just left becomes nextSeason, which is what lets the loop go Winter and
            // then back to Summer.
            Assert.Equal(from, Seasons.nextSeason);
            Assert.Equal(0f, Seasons.curSeason_Cooldown_Mins);
            Assert.True(Windows.windowLoading.gameObject.activeSelf);
            // The loading window waits for this click before the new scene plays.
            GameHost.Click("WindowLoading.BackClose");
            Wait(0.5f);
            Assert.Equal(Seasons.seasonScenes[(int)to], SceneManager.GetActiveScene().name);
            Assert.True(Player.insideHouse);
            Assert.False(Player.sleeping);
            // The freeze bar is enabled only in the winter scene.
            Assert.Equal(to == SeasonManager.Season.WINTER, Field<UI_Bar>(Windows.windowGame, "freezeBar").IsEnable);
        }
        AssertNoExceptions();
    }

    // From inside or outside the first house: walks to its nest spot and sleeps there, then waits the screen out.
    static void SleepInTheHouse()
    {
        if (!Player.insideHouse)
        {
            EnterHouse();
        }
        Teleport(NestSpot);
        GameHost.Click("WindowGame.SpecialButton");
        Assert.True(Player.sleeping);
        // 8 s covers the sleep and the screen shown after it.
        Wait(8);
    }

    // Outside in winter the warmth drops each second; only once it is gone does the cold cost health.
    // Inside a house it comes back.
    [Fact]
    public void WinterColdHurtsOutsideAndAHouseWarms()
    {
        PlaySeason(SeasonManager.Season.WINTER);
        FreezeStats freeze = Player.freezeStats;
        freeze.curFreeze = 1.5f;
        int health = Player.curHealth;
        Assert.True(WaitFor(() => freeze.curFreeze < 1.5f, 1.5f));
        // Warmth falls by 1 each second: 1.5 becomes 0.5, then 0 rather than -0.5; health is
        // untouched until it reaches 0.
        Assert.Equal(0.5f, freeze.curFreeze);
        Assert.Equal(health, Player.curHealth);
        Assert.True(WaitFor(() => Player.curHealth < health, 1.5f));
        Assert.Equal(0f, freeze.curFreeze);
        // Once warmth is 0, each second costs healthLostValue; this is the first such loss.
        Assert.Equal(health - freeze.healthLostValue, Player.curHealth);
        Assert.Equal(0f, Field<UI_Bar>(Windows.windowGame, "freezeBar").mainFillImage.fillAmount);

        EnterHouse();
        Wait(1);
        Assert.InRange(freeze.curFreeze, 4f, 6f);   // warmIncValue 0.5 every 0.1 s
        Assert.Equal(health - freeze.healthLostValue, Player.curHealth);
        AssertNoExceptions();
    }

    // The special button at a snow heap digs it away: the ice acorn under it is taken, the buried acorn can be picked.
    [Theory]
    [InlineData(-6, 6, 1, false)]   // IceCorns/BuriedIceCorn
    [InlineData(6, 6, 0, true)]     // Items/BuriedCorn
    public void DiggingASnowHeapUncoversWhatIsBuried(float x, float z, int iceCorns, bool pickable)
    {
        PlaySeason(SeasonManager.Season.WINTER);
        // A known starting warmth, so the change from digging can be checked exactly.
        Player.freezeStats.curFreeze = 50;
        Teleport(new Vector3(x, 0, z));
        Assert.Equal(WindowManager.SpecialButtonState.SNOW_HEAP, Windows.specialButtonState);
        // While a snow heap is in reach, the pick button is disabled.
        Assert.False(Windows.pickButton.interactable);
        GameHost.Click("WindowGame.SpecialButton");
        Assert.Equal(1, Items.curDigged);
        Assert.Equal(50 + Player.freezeStats.freezeForDigging, Player.freezeStats.curFreeze);
        Assert.False(Windows.specialButton.activeSelf);
        Wait(3);
        // Unity's == reports a destroyed object as null; Assert.Null would not see that.
        Assert.True(Player.playerScript.snowHeap == null);
        Assert.Equal(iceCorns, Items.curIceCorns);
        Assert.Equal(pickable, Windows.pickButton.interactable);
        AssertNoExceptions();
    }

    // Walking into a gold acorn (summer) or an ice acorn (winter) takes it; the menu and the store count it.
    [Theory]
    [InlineData(SeasonManager.Season.SUMMER, -8, 8, "GoldCornAmountText:  1/30")]
    [InlineData(SeasonManager.Season.WINTER, 10, -6, "IceCornAmountText:  1/20")]
    public void GoldAndIceAcornsAreTakenAndCounted(SeasonManager.Season season, float x, float z, string count)
    {
        PlaySeason(season);
        long exp = Player.totalExp;
        Teleport(new Vector3(x, 0, z));
        // An ice acorn gives expForGoldCorn as well.
        Assert.Equal(Player.expForGoldCorn, Player.totalExp - exp);
        GameHost.Click("WindowGame.MenuButton");
        Assert.Contains("text   WindowMenu/" + count, GameHost.Screen());
        GameHost.Click("WindowMenu.SkinsButton");
        Assert.Contains("text   WindowStore/" + count, GameHost.Screen());
        AssertNoExceptions();
    }
}
