// Playing from the menu, moving, jumping and gliding, dying and respawning, levelling up.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests : GameTest
{
    static int Lang => Managers.windowManager.windowSettings.curLanguage;
    static Transform Squirrel => Player.playerScript.transform;

    /// <summary>
    /// Tolerance is 0.05 by default; turns use 0.5 degrees and the facing check 0.001.
    /// </summary>
    static void Near(float expected, float actual, float tolerance = 0.05f)
    {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }

    [Fact]
    public void PlayLoadsTheSummerSceneShowsAnAdviceAndResumesIntoTheHud()
    {
        // Only Boot, so the menu-to-loading step and the loading-to-game step can each be checked.
        Boot();
        GameHost.Click("WindowMenu.BackClose");
        Wait(3);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        var loading = GameHost.Screen();
        Assert.Contains("text   WindowLoading/LoadingScreen/AdviceText: " + LanguageScript.adviceTexts[Lang, 0], loading);
        Assert.Contains("button WindowLoading/ResumeButton", loading);
        // The loading window keeps time stopped until the resume click; any test that skips that
        // click stays frozen.
        Assert.Equal(0f, Time.timeScale);

        GameHost.Click("WindowLoading.BackClose");
        Wait(0.5f);
        var hud = GameHost.Screen();
        Assert.Equal(1f, Time.timeScale);
        // No line of the loading window is left on screen after resuming.
        Assert.DoesNotContain(hud, l => l.StartsWith("text   WindowLoading/"));
        // Health, hunger and sleep all start at half their bars; exp starts empty at level 1.
        Assert.Contains("fill   WindowGame/Health/HealthBar: 0.50", hud);
        Assert.Contains("fill   WindowGame/Hungry/HungryBar: 0.50", hud);
        Assert.Contains("fill   WindowGame/Sleep/SleepBar: 0.50", hud);
        Assert.Contains("fill   WindowGame/ExpBar/ExpFill: 0.00", hud);
        Assert.Contains("text   WindowGame/LevelText: 1", hud);
        AssertNoExceptions();
    }

    // The season picks the scene; the advice queue starts over past its end and remembers the next one.
    [Fact]
    public void PlayInWinterLoadsTheWinterSceneAndTheAdviceQueueWraps()
    {
        Boot();
        Managers.seasonManager.curSeason = SeasonManager.Season.WINTER;
        WindowLoading loading = Managers.windowManager.windowLoading;
        // A saved index equal to the queue length is past its end, so the queue wraps to element 0
        // and stores 1 as the next one.
        PlayerPrefs.SetInt("curAdvice", loading.adviceQueue.Length);
        GameHost.Click("WindowMenu.BackClose");
        Wait(3);
        Assert.Equal("Winter", SceneManager.GetActiveScene().name);
        Assert.Contains("text   WindowLoading/LoadingScreen/AdviceText: " + LanguageScript.adviceTexts[Lang, (int)loading.adviceQueue[0]], GameHost.Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("curAdvice"));
        GameHost.Click("WindowLoading.BackClose");
        Wait(0.5f);
        Assert.Contains("text   WindowGame/LevelText: 1", GameHost.Screen());
        AssertNoExceptions();
    }

    [Fact]
    public void KeysMoveAndTurnTheJumpButtonLiftsAndWingsOpenInTheAir()
    {
        Play();
        // From the origin, 1 s of UpArrow reaches z ≈ 6, a forward speed of about 6 m/s.
        GameHost.Hold("UpArrow", 1);
        Near(6f, Squirrel.position.z);
        // 0.5 s of D turns to 90°, about 180°/s; W then moves 0.5 s × 6 = 3 m along +x.
        GameHost.Hold("D", 0.5f);
        Near(90f, Squirrel.eulerAngles.y, 0.5f);
        GameHost.Hold("W", 0.5f);
        Near(3f, Squirrel.position.x);
        // S for 0.5 s goes back from 3 to 1.5, so backward speed is half the forward speed, about
        // 3 m/s.
        GameHost.Hold("S", 0.5f);
        Near(1.5f, Squirrel.position.x);
        GameHost.Hold("LeftArrow", 0.5f);
        Near(1f, Squirrel.forward.z, 0.001f);

        // 25 samples 0.04 s apart cover one second of the jump; the peak must be between 2 and 3 m
        // and the wings must be seen open at least once.
        float top = 0;
        bool wings = false;
        GameHost.Click("WindowGame.JumpButton");
        for (int i = 0; i < 25; i++)
        {
            Wait(0.04f);
            top = Math.Max(top, Squirrel.position.y);
            wings |= Player.playerMove.wingsObj.activeSelf;
        }
        Assert.InRange(top, 2f, 3f);
        Assert.True(wings, "the wings did not open in the air");
        Wait(0.5f);
        // Height is exactly 0 after landing, and the wings are closed again.
        Assert.Equal(0f, Squirrel.position.y);
        Assert.False(Player.playerMove.wingsObj.activeSelf);
        GameHost.Hold("Space", 0.3f);
        Assert.True(Squirrel.position.y > 1, "Space did not jump");
        AssertNoExceptions();
    }

    // An action (eating) freezes keys and the jump; a jump in the air does not jump again.
    [Fact]
    public void NoMoveOrJumpDuringAnActionAndNoSecondJumpInTheAir()
    {
        Play();
        Wait(1);
        // Next to the corn, so the eat button starts an action with actionPause on.
        Teleport(new Vector3(0, 0, 2.8f));
        GameHost.Click("WindowGame.EatButton");
        Assert.True(Player.actionPause);
        GameHost.Hold("UpArrow", 0.5f);
        GameHost.Click("WindowGame.JumpButton");
        Wait(0.2f);
        // Exactly the same position: both the held key and the jump were ignored during the
        // action.
        Assert.Equal(new Vector3(0, 0, 2.8f), Squirrel.position);

        Wait(2);
        // The first jump lifts off; 0.3 s later the squirrel is in the air when the second click
        // comes.
        GameHost.Click("WindowGame.JumpButton");
        Wait(0.3f);
        float top = 0;
        GameHost.Click("WindowGame.JumpButton");
        for (int i = 0; i < 25; i++)
        {
            Wait(0.04f);
            top = Math.Max(top, Squirrel.position.y);
        }
        // A peak still within 2–3 m shows the second click added no height.
        Assert.InRange(top, 2f, 3f);
        AssertNoExceptions();
    }

    // Health 0 (a bad mushroom) blocks the screen; the squirrel comes back at its house if it has one, else at the start.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void HealthZeroBlocksTheScreenAndRespawnsAtTheHouseOrTheStart(bool hasHouse)
    {
        Play();
        Wait(1);
        if (hasHouse)
        {
            Player.house = Player.houses[1];
        }
        // The bad mushroom's spot; its poison takes 10 health, so 5 health ends at 0 and the
        // squirrel dies.
        Vector3 bySpot = new Vector3(3, 0, -2.8f);
        Teleport(bySpot);
        Player.curHealth = 5;
        GameHost.Click("WindowGame.EatButton");
        Wait(1);
        Assert.True(Player.isDead);
        Assert.Equal(0, Player.curHealth);
        Assert.Contains("text   WindowGame/BlockScreen/BlockTextPanel/BlockScreenText: " + LanguageScript.dynamicTexts[Lang, 5], GameHost.Screen());
        // A dead squirrel ignores keys and stays where it died.
        GameHost.Hold("UpArrow", 1);
        Assert.Equal(bySpot, Squirrel.position);

        Wait(5);
        Assert.False(Player.isDead);
        // Respawn gives half the max health, a third of the max hunger and full sleep.
        Assert.Equal(Player.maxHealth / 2, Player.curHealth);
        Assert.Equal(Player.maxHungry / 3, Player.curHungry);
        Assert.Equal(100, Player.curSleep);
        Vector3 expected = hasHouse ? Player.houses[1].houseEnter.transform.position : Player.playerStartPos;
        Assert.Equal(expected, Squirrel.position);
        // Only a squirrel respawned at its house counts as inside it.
        Assert.Equal(hasHouse, Player.insideHouse);

        // The block screen is gone 2.5 s later and keys move the squirrel again.
        Wait(2.5f);
        Assert.False(Managers.windowManager.blockScreen.gameObject.activeSelf);
        GameHost.Hold("UpArrow", 0.5f);
        Assert.NotEqual(expected, Squirrel.position);
        AssertNoExceptions();
    }

    [Fact]
    public void ExpPastTheBarRaisesTheLevelAndHealth()
    {
        Play();
        Wait(1);
        // The level-1 bar is 100: 99 plus the 2 exp eating gives is 101, which leaves 1 exp at
        // level 2.
        Player.curExp = 99;
        Teleport(new Vector3(0, 0, 2.8f));
        GameHost.Click("WindowGame.EatButton");
        // Each level adds 15 to maxExp and 10 to maxHealth; health 50 + 10 for eating + 10 for the
        // level = 70.
        Assert.Equal(2, Player.level);
        Assert.Equal(1, Player.curExp);
        Assert.Equal(115, Player.maxExp);
        Assert.Equal(110, Player.maxHealth);
        Assert.Equal(70, Player.curHealth);
        var screen = GameHost.Screen();
        Assert.Contains("text   WindowGame/LevelText: 2", screen);
        Assert.Contains("text   WindowGame/LevelUpPanel/LevelUpText: " + string.Format(LanguageScript.dynamicTexts[Lang, 11], 2).Replace("\n", "\\n"), screen);
        AssertNoExceptions();
    }

    // One gain worth several bars (a rewarded video's exp in the menu) raises each level in turn, the damage every
    // third level; the skin's exp multiplier counts.
    [Fact]
    public void ExpGainOverSeveralLevelsAtOnce()
    {
        Boot();
        // 400 exp pays the bars of 100, 115 and 130, which leaves 55 at level 4; health 50 + 3 ×
        // 10 = 80.
        Player.ExpGain(400);
        Assert.Equal(4, Player.level);
        Assert.Equal(55, Player.curExp);
        Assert.Equal(145, Player.maxExp);
        Assert.Equal(130, Player.maxHealth);
        Assert.Equal(80, Player.curHealth);
        Assert.Equal(11, Player.attackDamage);

        Player.expMultiplier = 2;
        // The multiplier doubles 45 to 90; 55 + 90 = 145 fills the level-4 bar exactly, so level 5
        // starts at 0.
        Player.ExpGain(45);
        Assert.Equal(5, Player.level);
        Assert.Equal(0, Player.curExp);
        // The total counts exp after the multiplier: 400 + 90 = 490.
        Assert.Equal(490, Player.totalExp);
        AssertNoExceptions();
    }
}
