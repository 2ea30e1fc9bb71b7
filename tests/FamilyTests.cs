// The child: made with the house wife's button when the heap is full enough, then grown by feeding
// its needs: stage 1 in the nest, stage 2 following with the call/uncall/eat/drink buttons, stage 3 grown and gone.
using UnityEngine;
using Xunit;

public class FamilyTests : GameTest
{
    static readonly Vector3 Entrance = LevelScenes.HousePositions[0];
    /// <summary>
    /// Entering the hollow puts the squirrel 30 below its entrance.
    /// </summary>
    static readonly Vector3 Inside = Entrance + new Vector3(0, -30, 0);
    /// <summary>
    /// Picking up here gives the scene's acorn, which the feeding test carries to the nestling.
    /// </summary>
    static readonly Vector3 Corn = new Vector3(0, 0, 3);
    static WindowGame Game => Managers.windowManager.windowGame;
    static ChildManager Child => Managers.childManager;
    static House House0 => Player.houses[0];

    // Plays the summer scene with a wife in the first house and a child at the given stage; items grown in.
    void PlayWithFamily(int childStage)
    {
        Boot();
        // Set before leaving the menu, so the scene loads with the child at this stage.
        Child.childStage = childStage;
        GameHost.Click("WindowMenu.BackClose");
        Wait(3);
        GameHost.Click("WindowLoading.BackClose");
        Player.haveWife = true;   // the game's own save of the menu would drop it before the scene loads
        Player.familyHouseId = 0;
        // Lets the items grow in before the test touches them.
        Wait(2);
    }

    [Theory]
    [InlineData(16, true)]   // 80 % of the heap (foodForChild)
    [InlineData(15, false)]
    public void TheHouseWifesButtonMakesAChildInTheNest(int food, bool born)
    {
        PlayWithFamily(0);
        House0.curFood = food;
        EnterHouse();
        // The spot in the hollow where the special button offers a child once the heap is full
        // enough.
        Teleport(Inside + new Vector3(3, 0, 0));
        Wait(0.1f);
        Assert.Equal(born, Windows.specialButton.activeSelf);
        if (born)
        {
            Assert.Equal(WindowManager.SpecialButtonState.CHILD_CREATE, Windows.specialButtonState);
            GameHost.Click("WindowGame.SpecialButton");
            Assert.Equal(1, Child.childStage);
            // Making a child empties the heap.
            Assert.Equal(0, House0.curFood);
            Wait(1);
            // The screen blocks a second after the child is made and clears by eight.
            Assert.True(Windows.blockScreen.gameObject.activeSelf);
            Wait(7);
            Assert.False(Windows.blockScreen.gameObject.activeSelf);
            Assert.Equal(ChildScript.ChildState.NEST_SITTING, Child.state);
            // The nestling is placed on its nest point.
            Assert.Equal(Field<GameObject>(Child.child, "nestPosObj").transform.position, Child.child.transform.position);
        }
        AssertNoExceptions();
    }

    // Fed in the nest, the need the nestling asked for counts double (20 for an acorn, else 10);
    // 100 ends stage 1: progress starts over from 0 and it grows toward the next stage's size.
    [Theory]
    [InlineData(ChildNeedsScript.ChildNeed.EAT_ACORN, 2, 0)]
    [InlineData(ChildNeedsScript.ChildNeed.EAT_BERRY, 1, 95)]
    public void FeedingTheNestlingCountsItsAskedNeedDouble(ChildNeedsScript.ChildNeed asked, int stage, int progress)
    {
        PlayWithFamily(1);
        Teleport(Corn);
        GameHost.Click("WindowGame.PickButton");
        EnterHouse();
        Assert.Equal(ChildScript.ChildState.NEST_SITTING, Child.state);
        // 85 + 20 for the asked acorn passes 100 and ends stage 1; with a berry asked the acorn
        // counts 10, giving 95.
        Child.curStageProgressValue = 85;
        Child.needsScript.curNeed = asked;

        // Standing on the nestling turns the special button into CHILD_EAT.
        Teleport(Child.child.transform.position);
        Assert.Equal(WindowManager.SpecialButtonState.CHILD_EAT, Windows.specialButtonState);
        GameHost.Click("WindowGame.SpecialButton");
        Assert.Equal(stage, Child.childStage);
        Assert.Equal(progress, Child.curStageProgressValue);
        Assert.Equal(Mathf.Lerp(Child.startStageScale[stage], Child.startStageScale[stage + 1], progress / Child.neededStageProgressValue[stage]), Child.curScale);
        Wait(1.5f);
        // The carried acorn is used up by the feeding.
        Assert.False(Player.playerScript.picked);
        Assert.Equal(ChildScript.ChildState.NEST_SITTING, Child.state);
        AssertNoExceptions();
    }

    [Fact]
    public void TheFollowingChildIsCalledFedAtAnItemAndSentAway()
    {
        PlayWithFamily(2);
        // At stage 2 the child stays hidden until it is called.
        Assert.Equal(ChildScript.ChildState.DISABLED, Child.state);
        Assert.True(Game.childCallButton.gameObject.activeSelf);
        GameHost.Click("WindowGame.ChildCallButton");
        Wait(1);
        // Either state is allowed, as the child may already stand by the player.
        Assert.Contains(Child.state, new[] { ChildScript.ChildState.IDLE, ChildScript.ChildState.FOLLOWING });
        Assert.True(Field<SkinnedMeshRenderer>(Child.child, "_mesh").enabled);
        Assert.True(Game.childUncallButton.gameObject.activeSelf);
        Assert.False(Game.childCallButton.gameObject.activeSelf);

        // Next to a berry the child's eat button sends it there to eat it; the acorn the player carries stays carried.
        Teleport(Corn + new Vector3(0, 0, -0.2f));
        GameHost.Click("WindowGame.PickButton");
        // Beside the berry at (-3, 0, 3), where the child's eat button shows.
        Teleport(new Vector3(-3, 0, 2.5f));
        Assert.True(Game.childEatButton.gameObject.activeSelf);
        GameHost.Click("WindowGame.ChildEatButton");
        Wait(3);
        // Progress starts at 0 at this stage, so this shows the berry was eaten.
        Assert.InRange(Child.curStageProgressValue, 10, 20);
        Assert.True(Player.playerScript.picked);
        Assert.Equal(ItemScript.ItemResource.CORN, Player.playerScript.pickedItem.itemId);
        // The child walked to the berry to eat it.
        Assert.True(Vector3.Distance(new Vector3(-3, 0, 3), Child.child.transform.position) < 1);

        GameHost.Click("WindowGame.ChildUncallButton");
        Wait(1);
        Assert.Equal(ChildScript.ChildState.DISABLED, Child.state);
        // Uncalled, the child is hidden again and can be called anew.
        Assert.False(Field<SkinnedMeshRenderer>(Child.child, "_mesh").enabled);
        Assert.True(Game.childCallButton.gameObject.activeSelf);
        AssertNoExceptions();
    }

    // The player picks up the berry the child walks to: the child gives up and follows again at its usual distance.
    [Fact]
    public void TheChildGivesUpAFoodThePlayerPicksUp()
    {
        PlayWithFamily(2);
        // Calling from here leaves the child far from the berry, so it is still walking when the
        // berry is picked.
        Teleport(new Vector3(25, 0, 0));
        GameHost.Click("WindowGame.ChildCallButton");
        Wait(2);
        Teleport(new Vector3(-3, 0, 2.5f));   // the child is left far behind
        GameHost.Click("WindowGame.ChildEatButton");
        // Short enough that the child has not reached the berry.
        Wait(0.3f);
        GameHost.Click("WindowGame.PickButton");
        Assert.Equal(ItemScript.ItemResource.BERRY, Player.playerScript.pickedItem.itemId);
        Wait(0.5f);
        Assert.Contains(Child.state, new[] { ChildScript.ChildState.IDLE, ChildScript.ChildState.FOLLOWING });
        // The child got none of the berry.
        Assert.Equal(0, Child.curStageProgressValue);
        // Back to its following distance of 2.
        Assert.Equal(2f, Field<UnityEngine.AI.NavMeshAgent>(Child.child, "_navAgent").stoppingDistance);
        AssertNoExceptions();
    }

    [Fact]
    public void WateredAtTheEndOfStageTwoTheChildGrowsUpAndLeaves()
    {
        PlayWithFamily(2);
        GameHost.Click("WindowGame.ChildCallButton");
        Wait(1);
        Child.needsScript.isChildThirst = true;
        // Near enough the stage's end that one drink finishes stage 2.
        Child.curStageProgressValue = 145;
        Teleport(LevelScenes.WaterPosition + new Vector3(0, 0, -3));
        // The child is put in the water so it need not walk there.
        Child.child.transform.position = LevelScenes.WaterPosition;
        Wait(0.2f);
        Assert.Equal(WindowManager.ChildSpecialButtonState.CHILD_DRINK, Windows.childSpecialButtonState);
        Assert.True(Windows.childSpecialButton.activeSelf);
        GameHost.Click("WindowGame.ChildSpecialButton");
        Assert.Equal(ChildScript.ChildState.DRINK, Child.state);

        // Drinking ends stage 2: the grown child's screen block shows while the player sleeps.
        Wait(2.5f);
        Assert.Equal(3, Child.childStage);
        Assert.False(Child.needsScript.isChildThirst);
        Assert.True(Game.childGrowScreenBlock.activeSelf);
        Assert.True(Player.sleeping);
        // By six seconds the block clears; the grown child is gone and both call buttons stay
        // hidden.
        Wait(3.5f);
        Assert.False(Game.childGrowScreenBlock.activeSelf);
        Assert.False(Player.sleeping);
        Assert.Equal(ChildScript.ChildState.DISABLED, Child.state);
        Assert.False(Field<SkinnedMeshRenderer>(Child.child, "_mesh").enabled);
        Assert.False(Game.childCallButton.gameObject.activeSelf);
        Assert.False(Game.childUncallButton.gameObject.activeSelf);
        AssertNoExceptions();
    }
}
