// Quests: picking by chance and conditions, the name and progress on the HUD, the help window,
// cancelling, and completion with exp on each quest's events.
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
    static QuestSpawner Spawner => Managers.questManager.questSpawner;
    static WindowGame Game => Managers.windowManager.windowGame;
    static int Language => Managers.windowManager.windowSettings.curLanguage;
    static House House0 => Player.houses[0];

    // True if the quest's conditions hold now.
    static bool Satisfies(int questIndex) => Managers.questManager.questHelpers[questIndex].IsSatisfies();

    [Fact]
    public void FindHomeIsPickedShownHelpedAndCompletedByEnteringAHouse()
    {
        Play();
        // The first pick comes a few seconds after Play.
        Assert.True(WaitFor(() => Spawner.curQuest != null, 4));
        Assert.Equal(0, Spawner.curQuestIndex);
        Assert.Contains("text   WindowGame/QuestName: " + LanguageScript.questNames[Language, 0], GameHost.Screen());
        Assert.Contains("text   WindowGame/QuestProgress: 0/1", GameHost.Screen());

        GameHost.Click("WindowGame.QuestHelpOpen");
        Assert.Contains("text   WindowQuestHelp/QuestHelpDescription: " + LanguageScript.questDescriptions[Language, 0].Replace("\n", "\\n"), GameHost.Screen());
        Assert.Equal(0f, Time.timeScale);
        GameHost.Click("WindowQuestHelp.BackClose");
        Assert.True(Game.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // The cancel button wakes five seconds after the quest starts.
        Wait(5.2f);
        Assert.True(Managers.windowManager.questCancelButton.interactable);
        EnterHouse();
        Assert.Null(Spawner.curQuest);
        Assert.Equal(60, Player.curExp);
        Assert.Contains("text   WindowGame/QuestReward: +60", GameHost.Screen());
        // No cancel of the quest that is done (a second pick would start beside the next one).
        Assert.False(Managers.windowManager.questCancelButton.interactable);
        // The progress text is emptied once the quest is done.
        Assert.Contains("text   WindowGame/QuestProgress: ", GameHost.Screen());

        // The next one is picked among the quests whose conditions hold (FindHome no longer does).
        Wait(2.9f);
        Assert.Null(Spawner.curQuest);
        Assert.True(WaitFor(() => Spawner.curQuest != null, 3), "no next quest");
        Assert.NotEqual(0, Spawner.curQuestIndex);
        Assert.True(Satisfies(Spawner.curQuestIndex));
        AssertNoExceptions();
    }

    [Fact]
    public void TheCancelButtonWakesAfterFiveSecondsAndDropsTheQuest()
    {
        Play();
        Assert.True(WaitFor(() => Spawner.curQuest != null, 4));
        IQuest first = Spawner.curQuest;
        Assert.NotNull(first);
        Assert.False(Managers.windowManager.questCancelButton.interactable);
        Wait(5.2f);
        Assert.True(Managers.windowManager.questCancelButton.interactable);

        GameHost.Click("WindowGame.QuestCancelButton");
        Assert.Null(Spawner.curQuest);
        Assert.False(Managers.windowManager.questCancelButton.interactable);
        // Help is closed off with the quest dropped.
        Assert.False(Game.questHelpOpen.interactable);
        // A cancelled quest gives no exp.
        Assert.Equal(0, Player.curExp);
        Wait(2.9f);
        Assert.Null(Spawner.curQuest);
        Assert.True(WaitFor(() => Spawner.curQuest != null, 3), "no quest after the cancelled one");
        Assert.NotSame(first, Spawner.curQuest);
        AssertNoExceptions();
    }

    [Fact]
    public void QuestConditionsFollowTheHouseLevelAndSeason()
    {
        Play();
        // Without a house only FindHome can start.
        for (int i = 1; i < Managers.questManager.questHelpers.Length; i++)
        {
            Assert.False(Satisfies(i), "quest " + i + " without a house");
        }
        Assert.True(Satisfies(0));

        Player.house = House0;
        Assert.False(Satisfies(0));
        Assert.True(Satisfies(1));          // CraftNest: the house has no nest
        Assert.True(Satisfies(5));          // CollectFood: levels 1-2
        Assert.False(Satisfies(6));         // WifeQuest: level 2
        Assert.False(Satisfies(12));        // HuntSnake: level 3
        Player.level = 3;
        Assert.True(Satisfies(6));
        Assert.True(Satisfies(12));
        Assert.False(Satisfies(5));
        Player.haveWife = true;
        Assert.False(Satisfies(6));

        // WinterPrepare: the last fifth of summer, with less than half a heap stored.
        SeasonManager seasons = Managers.seasonManager;
        // 0.79 of summer is just short of the last fifth; 0.8 is its first moment.
        seasons.curSeason_Cooldown_Mins = seasons.season_Interval_Min[0] * 0.79f;
        Assert.False(Satisfies(18));
        seasons.curSeason_Cooldown_Mins = seasons.season_Interval_Min[0] * 0.8f;
        Assert.True(Satisfies(18));
        // Exactly half a heap already counts as enough.
        House0.curFood = House0.maxFood / 2;
        Assert.False(Satisfies(18));

        // IceCorn and GetWarm only in winter; HuntSnake, CollectBerry and CollectMushroom not then.
        Assert.False(Satisfies(21));
        Assert.False(Satisfies(19));
        seasons.curSeason = SeasonManager.Season.WINTER;
        // Freeze is set as well as the season before both winter quests are checked.
        Player.freezeStats.curFreeze = 20;
        Assert.True(Satisfies(21));
        Assert.True(Satisfies(19));
        Assert.False(Satisfies(12));
        Assert.False(Satisfies(13));
        Assert.False(Satisfies(15));
        Assert.False(Satisfies(18));
        AssertNoExceptions();
    }

    // Each quest ignores an event that is not its own and completes, with its exp, on the one it waits for.
    // The quest is loaded as a saved one is (QuestSpawner.LoadQuest) with one step to go.
    [Theory]
    [InlineData(0, QuestEvent.SLEEPED, 0, QuestEvent.HOUSE_ENTER, 0, 60)]
    [InlineData(2, QuestEvent.HOUSE_ENTER, 0, QuestEvent.SLEEPED, 0, 40)]
    [InlineData(4, QuestEvent.AI_KILLED, (int)AIid.MOUSE, QuestEvent.AI_KILLED, (int)AIid.SQUIRREL, 40)]
    [InlineData(5, QuestEvent.DROP_IN_HOUSE, (int)ItemScript.ItemResource.BRANCH, QuestEvent.DROP_IN_HOUSE, (int)ItemScript.ItemResource.BERRY, 60)]
    [InlineData(6, QuestEvent.HAVE_CHILD, 0, QuestEvent.HAVE_WIFE, 0, 100)]
    [InlineData(7, QuestEvent.HAVE_WIFE, 0, QuestEvent.HAVE_CHILD, 0, 200)]
    [InlineData(8, QuestEvent.ICE_CORN_FINDED, 0, QuestEvent.GOLD_CORN_FINDED, 0, 60)]
    [InlineData(9, QuestEvent.GOLD_CORN_FINDED, 0, QuestEvent.TERRITORY_EXPLORED, 0, 40)]
    [InlineData(11, QuestEvent.AI_KILLED, (int)AIid.SNAKE, QuestEvent.AI_KILLED, (int)AIid.MOUSE, 40)]
    [InlineData(12, QuestEvent.AI_KILLED, (int)AIid.MOUSE, QuestEvent.AI_KILLED, (int)AIid.SNAKE, 50)]
    [InlineData(13, QuestEvent.DROP_IN_HOUSE, (int)ItemScript.ItemResource.CORN, QuestEvent.DROP_IN_HOUSE, (int)ItemScript.ItemResource.BERRY, 60)]
    [InlineData(14, QuestEvent.DROP_IN_HOUSE, (int)ItemScript.ItemResource.BERRY, QuestEvent.DROP_IN_HOUSE, (int)ItemScript.ItemResource.CORN, 60)]
    [InlineData(15, QuestEvent.DROP_IN_HOUSE, (int)ItemScript.ItemResource.CORN, QuestEvent.DROP_IN_HOUSE, (int)ItemScript.ItemResource.MUSHROOM, 60)]
    [InlineData(16, QuestEvent.FOOD_EATED, 0, QuestEvent.WATER_DRINKED, 0, 30)]
    [InlineData(17, QuestEvent.HAVE_CHILD, 0, QuestEvent.CHILD_GROW_ACTION, 0, 100)]
    [InlineData(20, QuestEvent.AI_KILLED, (int)AIid.WOLF, QuestEvent.AI_KILLED, (int)AIid.BADGER, 60)]
    [InlineData(21, QuestEvent.GOLD_CORN_FINDED, 0, QuestEvent.ICE_CORN_FINDED, 0, 100)]
    public void AQuestCompletesOnlyOnItsEvent(int index, QuestEvent other, int otherValue, QuestEvent own, int ownValue, int exp)
    {
        Play();
        // State in which each of these quests may start (the spawner's first pick is 3 s away).
        if (index != 0)
        {
            Player.house = House0;
        }
        // Level 1 for CollectFood, which only starts at levels 1-2; 3 for the others.
        Player.level = index == 5 ? 1 : 3;
        // A large bar keeps the reward from raising the level, which some conditions depend on.
        Player.maxExp = 1000;
        Player.thirsty = true;
        House0.haveNest = true;
        House0.nestDurability = 50;
        if (index == 7 || index == 17)
        {
            Player.haveWife = true;
            // The child quest waits for a child at stage 1; the wife quest for one at stage 0.
            Managers.childManager.childStage = index == 17 ? 1 : 0;
        }
        if (index == 21)
        {
            Managers.seasonManager.curSeason = SeasonManager.Season.WINTER;
        }
        // With one step needed, a single matching event completes the quest.
        Spawner.LoadQuest(index, 0, 1);
        Assert.Equal(index, Spawner.curQuestIndex);
        IQuest quest = Spawner.curQuest;
        Assert.NotNull(quest);
        Assert.Contains("text   WindowGame/QuestName: " + LanguageScript.questNames[Language, quest.helpImageId], GameHost.Screen());

        long before = Player.totalExp;
        // Same event kind with the wrong value in several rows: a match on value is required too.
        Spawner.SendQuestEvent(other, otherValue, 1);
        Assert.Same(quest, Spawner.curQuest);
        Assert.False(quest.completed);

        Spawner.SendQuestEvent(own, ownValue, 1);
        Assert.True(quest.completed);
        Assert.Null(Spawner.curQuest);
        // The quest's exp is measured through totalExp, which the level-ups leave counting.
        Assert.Equal(exp, Player.totalExp - before);
        Assert.Contains("text   WindowGame/QuestReward: +" + exp, GameHost.Screen());
        AssertNoExceptions();
    }

    // The house quests complete when the squirrel carries in what fills the nest, mends it or fills the heap.
    [Theory]
    [InlineData(1, 3, -3, -3, 60)]        // CraftNest: the last branch builds the nest (3 branches)
    [InlineData(10, 100, -3, -3, 60)]     // RepairNest: the branch mends the nest to 100 %
    [InlineData(18, 20, 0, 3, 100)]       // WinterPrepare: the acorns fill the heap (20)
    public void HouseQuestsCompleteWhenTheItemIsCarriedIn(int index, int needed, float itemX, float itemZ, int exp)
    {
        Play();
        Assert.True(WaitFor(() => Spawner.curQuest != null, 4));
        // Clears the current quest so LoadQuest starts the one under test alone.
        Spawner.QuestCompleted(-1, false);  // drop the first pick (FindHome), as a season change does
        Player.house = House0;
        Player.maxExp = 1000;
        // One item short of a finished nest, so a single branch builds it.
        House0.curNest = House0.completeNest - 1;
        House0.haveNest = index == 10;
        House0.nestDurability = 60;
        // Less than half a heap while the quest loads, so WinterPrepare's condition holds; 0.9 of
        // summer is inside its last fifth.
        House0.curFood = 5;
        Managers.seasonManager.curSeason_Cooldown_Mins = Managers.seasonManager.season_Interval_Min[0] * 0.9f;
        Spawner.LoadQuest(index, 0, needed);
        Assert.Equal(index, Spawner.curQuestIndex);
        IQuest quest = Spawner.curQuest;
        // Entering wears this to 90, leaving the branch to mend it to 100.
        House0.nestDurability = 91;        // entering wears one point
        // Five short of a full heap, so the carried acorns fill it.
        House0.curFood = House0.maxFood - 5;

        Teleport(new Vector3(itemX, 0, itemZ));
        GameHost.Click("WindowGame.PickButton");
        Assert.True(Player.playerScript.picked);
        long before = Player.totalExp;
        EnterHouse();
        // Entering with the item is not enough; the quest waits for the drop.
        Assert.False(quest.completed);
        GameHost.Click("WindowGame.PickButton");
        Assert.True(quest.completed);
        Assert.Null(Spawner.curQuest);
        // Dropping the item inside also pays the collecting exp on top of the quest's.
        Assert.Equal(exp + Player.expForCollect, Player.totalExp - before);
        AssertNoExceptions();
    }
}
