// Houses, sleep and the wife, played on the host's summer scene.
using UnityEngine;
using Xunit;

public class HouseTests : GameTest
{
    /// <summary>
    /// Entrance is the first house's spot in the scene; Inside lies 30 m below it, and the squirrel
    /// lands exactly there on entering. NestSpot is 3 m further along +z, where the special button
    /// offers SLEEP.
    /// </summary>
    static readonly Vector3 Entrance = LevelScenes.HousePositions[0];
    static readonly Vector3 Inside = Entrance + new Vector3(0, -30, 0);
    static readonly Vector3 NestSpot = Inside + new Vector3(0, 0, 3);

    static House House0 => Player.houses[0];

    // Walks into the first house's entrance and presses the special button there.
    static new void EnterHouse()
    {
        // Hides the base EnterHouse so the button state is checked before the click: a bad
        // teleport then fails here, not in a later assertion.
        Teleport(Entrance);
        Assert.Equal(WindowManager.SpecialButtonState.ENTER_HOME, Windows.specialButtonState);
        GameHost.Click("WindowGame.SpecialButton");
        Wait(0.2f);
    }

    [Fact]
    public void TheSpecialButtonEntersAndLeavesAHollow()
    {
        Play();
        // At the start position no house, water or wife is near, so the special button is hidden.
        Assert.False(Windows.specialButton.activeSelf);
        EnterHouse();
        Assert.True(Player.insideHouse);
        Assert.Same(House0, Player.house);
        Assert.Equal(Inside, Player.playerScript.transform.position);
        Assert.Contains("text   WindowGame/HouseNestPanel/HouseNestText: 0/3", GameHost.Screen());

        // The squirrel stands on the exit hole: the same button now leaves.
        Assert.True(Windows.specialButton.activeSelf);
        Assert.Equal(WindowManager.SpecialButtonState.EXIT_HOME, Windows.specialButtonState);
        GameHost.Click("WindowGame.SpecialButton");
        Wait(0.2f);
        Assert.False(Player.insideHouse);
        // Leaving puts the squirrel on the house's own exit object, not back at the entrance it
        // came in by.
        Assert.Equal(House0.houseExit.transform.position, Player.playerScript.transform.position);
        Assert.False(Windows.windowGame.houseNestPanel.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void ABranchCarriedInCompletesTheNest()
    {
        Play();
        Wait(1.5f); // the items grow in
        // One short of complete, so the single branch carried in must finish the nest.
        House0.curNest = House0.completeNest - 1;
        // A branch lies within reach of this point; the next assertion proves the pick took a
        // BRANCH.
        Teleport(new Vector3(-3, 0, -3));
        GameHost.Click("WindowGame.PickButton");
        Assert.Equal(ItemScript.ItemResource.BRANCH, Player.playerScript.pickedItem.itemId);
        EnterHouse();
        // Inside the house the pick button puts the carried branch into the nest instead of
        // dropping it.
        GameHost.Click("WindowGame.PickButton");
        Wait(0.2f);
        Assert.True(House0.haveNest);
        Assert.Equal(100, House0.nestDurability);
        Assert.True(Field<MeshRenderer>(House0, "nestMesh").enabled);
        Assert.Contains("text   WindowGame/HouseNestPanel/HouseNestText: 100%", GameHost.Screen());
        Assert.False(Player.playerScript.picked);
        AssertNoExceptions();
    }

    [Fact]
    public void TheNestWearsOnEachEnterAndSleepUntilItIsGone()
    {
        Play();
        House0.haveNest = true;
        // With a wear of d per sleep, entering takes 1 (1 + d becomes d) and the sleep takes d (d
        // becomes 0), so the nest is gone.
        House0.nestDurability = 1 + Player.houseDurabilityPerSleep;
        EnterHouse();
        Assert.Equal(Player.houseDurabilityPerSleep, House0.nestDurability);

        Teleport(NestSpot);
        Assert.Equal(WindowManager.SpecialButtonState.SLEEP, Windows.specialButtonState);
        GameHost.Click("WindowGame.SpecialButton");
        // Checked before any Wait: the wear and the loss of the nest happen when sleep starts, not
        // when it ends.
        Assert.Equal(0, House0.nestDurability);
        Assert.False(House0.haveNest);
        Wait(8);
        Assert.False(Field<MeshRenderer>(House0, "nestMesh").enabled);
        Assert.Contains("text   WindowGame/HouseNestPanel/HouseNestText: 0/3", GameHost.Screen());
        AssertNoExceptions();
    }

    // Sleep restores 15 outside (the squirrel drops asleep when sleep runs out), 30 in a house, 100 in a nest;
    // the screen blocks while it sleeps and clears after.
    [Theory]
    [InlineData("outside", 15)]
    [InlineData("house", 30)]
    [InlineData("nest", 100)]
    public void SleepRestoresByPlaceAndBlocksTheScreen(string place, int restored)
    {
        Play();
        // With sleep at 0 outside, the squirrel drops asleep on the next sleepIncInterval tick;
        // the extra 0.5 s is margin.
        Player.curSleep = 0;
        if (place == "outside")
        {
            Wait(Player.sleepIncInterval + 0.5f);
        }
        else
        {
            // The nest exists only in the "nest" case; durability 100 keeps the wear on entering
            // and sleeping from removing it.
            House0.haveNest = place == "nest";
            House0.nestDurability = 100;
            EnterHouse();
            Teleport(NestSpot);
            GameHost.Click("WindowGame.SpecialButton");
        }
        Assert.True(Player.sleeping);
        // Read right after falling asleep: the restored amount is set at once, not over the sleep.
        Assert.Equal(restored, Player.curSleep);
        Wait(1);
        // The block screen is up after 1 s; 7 s more, 8 in all, is enough for the sleep to end and
        // the screen to clear.
        Assert.True(Windows.blockScreen.gameObject.activeSelf);
        Wait(7);
        Assert.False(Player.sleeping);
        Assert.False(Windows.blockScreen.gameObject.activeSelf);
        AssertNoExceptions();
    }

    // The wife waits outside from level 2 (levelRequiredForWife); the special button by her takes her home.
    [Theory]
    [InlineData(1, false)]
    [InlineData(2, true)]
    public void FromLevelTwoTheWifeOutsideIsTakenHome(int level, bool waits)
    {
        // The level is set between Boot and PlayFromMenu, so the scene loads already knowing it;
        // that is when the wife is shown or not.
        Boot();
        Player.level = level;
        PlayFromMenu();
        Assert.Equal(waits, Player.wifeObjs.activeSelf);
        EnterHouse();
        // The same button clicked again leaves the house by the exit hole, back outside where the
        // wife waits.
        GameHost.Click("WindowGame.SpecialButton");

        // By the wife, the special button offers FAMILY_CREATE, but only when she is there.
        Teleport(new Vector3(8, 0, 8));
        Assert.Equal(waits, Windows.specialButton.activeSelf);
        if (waits)
        {
            Assert.Equal(WindowManager.SpecialButtonState.FAMILY_CREATE, Windows.specialButtonState);
            GameHost.Click("WindowGame.SpecialButton");
            Assert.True(Player.haveWife);
            Wait(2);
            Assert.True(Player.insideHouse);
            Assert.Equal(House0.houseId, Player.familyHouseId);
            Assert.True(House0.wifeObj.activeInHierarchy);
            // GameObject.Find sees only active objects, so a null here means no active "wifes"
            // object is left outside.
            Assert.Null(GameObject.Find("wifes"));
        }
        AssertNoExceptions();
    }
}
