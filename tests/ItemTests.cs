// Picking up, carrying and storing in a house, eating, drinking, and the acorn rules of the houses (SpendCorn, AddCorn).
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    // Beside the items of the summer scene (LevelScenes.Items), each within reach.
    static readonly Vector3 ByCorn = new Vector3(0, 0, 2.8f);
    static readonly Vector3 ByBadMushroom = new Vector3(3, 0, -2.8f);

    static int Lang => Managers.windowManager.windowSettings.curLanguage;
    static PlayerScript Squirrel => Player.playerScript;

    // Plays and waits for the items to grow in.
    void PlayWithItems()
    {
        Play();
        Wait(1);
    }

    static void EnterHouse(int index)
    {
        Teleport(LevelScenes.HousePositions[index]);
        GameHost.Click("WindowGame.SpecialButton");
        Assert.True(Player.insideHouse);
        Wait(0.1f);
    }

    [Fact]
    public void PickCarryDropAndStoreInAHouse()
    {
        PlayWithItems();
        Teleport(ByCorn);
        // The pick button shows only within reach of an item.
        Assert.Contains("button WindowGame/PickButton", GameHost.Screen());
        GameHost.Click("WindowGame.PickButton");
        ItemScript corn = Squirrel.pickedItem;
        Assert.True(Squirrel.picked);
        Assert.Equal(ItemScript.ItemResource.CORN, corn.itemId);
        // Walks a little: the carried acorn follows the pick slot.
        GameHost.Hold("UpArrow", 0.5f);
        Assert.Equal(Player.slotToPick.transform.position, corn.transform.position);

        GameHost.Click("WindowGame.PickButton");
        Assert.False(Squirrel.picked);
        // Dropped, it is put in the drop slot, 0.1 above the squirrel.
        Assert.Equal(Player.slotToDrop.transform, corn.transform.parent);
        Assert.Equal(Squirrel.transform.position + Vector3.up * 0.1f, corn.transform.position);

        GameHost.Click("WindowGame.PickButton");
        Assert.True(Squirrel.picked);
        EnterHouse(0);
        Managers.questManager.questSpawner.LoadQuest(5, 0, 3);   // CollectFood: counts food dropped at home
        GameHost.Click("WindowGame.PickButton");
        Assert.False(Squirrel.picked);
        // The acorn's points go to the heap: 5 of 20.
        Assert.Equal(corn.points, Player.house.curFood);
        Assert.Equal(Player.expForCollect, Player.curExp);
        var screen = GameHost.Screen();
        Assert.Contains("text   FoodHeapBillboard/FoodHeapText: 5/20", screen);
        Assert.Contains("text   WindowGame/QuestProgress: 1/3", screen);
        Wait(0.5f);
        Assert.False(corn.GetComponent<BoxCollider>().enabled);   // gone from the floor until it grows back
        AssertNoExceptions();
    }

    // A bad mushroom is no food to store: it is dropped on the floor; a full heap stays at its maximum.
    [Fact]
    public void HouseStoresNoBadFoodAndNoMoreThanItsMaximum()
    {
        PlayWithItems();
        Teleport(ByBadMushroom);
        GameHost.Click("WindowGame.PickButton");
        ItemScript bad = Squirrel.pickedItem;
        EnterHouse(0);
        GameHost.Click("WindowGame.PickButton");
        // Neither heap nor exp grows.
        Assert.Equal(0, Player.house.curFood);
        Assert.Equal(0, Player.curExp);
        Assert.Equal(Squirrel.transform.position + Vector3.up * 0.1f, bad.transform.position);
        Wait(0.1f);

        GameHost.Click("WindowGame.SpecialButton");   // out by the exit hole the squirrel stands in
        Assert.False(Player.insideHouse);
        Teleport(ByCorn);
        GameHost.Click("WindowGame.PickButton");
        EnterHouse(0);
        // 18 + 5 = 23 is cut to the heap's 20; the exp for collecting is still given.
        Player.house.curFood = 18;
        GameHost.Click("WindowGame.PickButton");
        Assert.Equal(20, Player.house.curFood);
        Assert.Equal(Player.expForCollect, Player.curExp);
        AssertNoExceptions();
    }

    [Fact]
    public void EatFoodRestoresHungerAndHealth()
    {
        PlayWithItems();
        Teleport(ByCorn);
        Assert.Contains("button WindowGame/EatButton", GameHost.Screen());
        GameHost.Click("WindowGame.EatButton");
        // Both start at 50; the acorn adds 10 to each.
        Assert.Equal(60, Player.curHungry);
        Assert.Equal(60, Player.curHealth);
        Assert.Equal(Player.expForEat, Player.curExp);
        // Text 0 names the eating action.
        Assert.Contains("text   WindowGame/ActionProgress/ActionProgressText: " + LanguageScript.dynamicTexts[Lang, 0], GameHost.Screen());
        Wait(1);
        var screen = GameHost.Screen();
        Assert.Contains("fill   WindowGame/Hungry/HungryBar: 0.60", screen);
        Assert.Contains("fill   WindowGame/Health/HealthBar: 0.60", screen);
        // Hidden while the action runs.
        Assert.DoesNotContain("button WindowGame/EatButton", screen);
        Wait(1.2f);
        // The action's pause is over after about two seconds.
        Assert.False(Player.actionPause);
        AssertNoExceptions();
    }

    // A bad mushroom poisons; good food fills no more than the maximum.
    [Fact]
    public void BadMushroomHurtsAndFoodStopsAtTheMaximum()
    {
        PlayWithItems();
        Teleport(ByBadMushroom);
        GameHost.Click("WindowGame.EatButton");
        // Poison takes 10 from the 50 health.
        Assert.Equal(40, Player.curHealth);
        Assert.True(Squirrel.poisonParticle.isPlaying);
        // Waits out the eating pause before the next meal.
        Wait(2.1f);

        Player.curHungry = 95;
        Player.curHealth = 95;
        Teleport(ByCorn);
        GameHost.Click("WindowGame.EatButton");
        // 95 + 10 stops at 100.
        Assert.Equal(100, Player.curHungry);
        Assert.Equal(100, Player.curHealth);
        AssertNoExceptions();
    }

    // House.EatFromHeap: up to 10 acorns a meal, each worth foodFromHeapMultiplier (2 in the scene) hunger and health,
    // only while hunger or health lacks a whole meal; fewer than 10 left: it takes what is left.
    [Fact]
    public void EatingInAHouseTakesFromTheHeap()
    {
        PlayWithItems();
        EnterHouse(0);
        Player.house.curFood = 15;
        // The heap was set directly, so the buttons are worked out again for the eat button to
        // show.
        Squirrel.UpdateButtons();
        GameHost.Click("WindowGame.EatButton");
        // 10 acorns from 15 leave 5; 10 × 2 adds 20 to each, 50 to 70.
        Assert.Equal(5, Player.house.curFood);
        Assert.Equal(70, Player.curHungry);
        Assert.Equal(70, Player.curHealth);
        Assert.Equal(Player.expForEat, Player.curExp);
        Assert.Contains("text   FoodHeapBillboard/FoodHeapText: 5/20", GameHost.Screen());
        Wait(2.1f);

        int hungry = Player.curHungry;
        // 5 acorns × 2 add 10.
        GameHost.Click("WindowGame.EatButton");   // the last 5 acorns
        Assert.Equal(0, Player.house.curFood);
        Assert.Equal(hungry + 10, Player.curHungry);
        Wait(2.1f);

        Player.house.curFood = 15;
        Player.curHungry = 90;
        Player.curHealth = 100;
        // Hunger lacks 10, less than a whole meal of 20, and health is full: nothing is taken.
        GameHost.Click("WindowGame.EatButton");   // not hungry or hurt enough
        Assert.Equal(15, Player.house.curFood);
        AssertNoExceptions();
    }

    [Fact]
    public void ThirstyAtTheWaterTheSpecialButtonDrinks()
    {
        PlayWithItems();
        Teleport(LevelScenes.WaterPosition);
        // Being at the water shows no button until the squirrel is thirsty.
        Assert.False(Managers.windowManager.specialButton.activeSelf);   // not thirsty yet

        // Just short of the interval, so thirst comes within the next 0.3 s.
        Squirrel.drinkWaterCooldown = Player.drinkWaterInterval - 0.1f;
        Wait(0.3f);
        Assert.True(Player.thirsty);
        Assert.Contains("button WindowGame/SpecialButton", GameHost.Screen());
        Assert.Equal(WindowManager.SpecialButtonState.DRINK, Managers.windowManager.specialButtonState);
        Teleport(Vector3.zero);
        Assert.False(Managers.windowManager.specialButton.activeSelf);   // left the water
        Teleport(LevelScenes.WaterPosition);

        int hunger = Player.curHungry;
        GameHost.Click("WindowGame.SpecialButton");
        Assert.False(Player.thirsty);
        // A drink adds 10 to hunger.
        Assert.Equal(hunger + 10, Player.curHungry);
        Assert.Equal(Player.expForDrink, Player.curExp);
        Assert.False(Managers.windowManager.specialButton.activeSelf);
        Assert.Contains("text   WindowGame/ActionProgress/ActionProgressText: " + LanguageScript.dynamicTexts[Lang, 1], GameHost.Screen());
        AssertNoExceptions();
    }

    // The houses' acorns, as the store spends them and a video adds them: in game on the scene's houses, in the menu on
    // the saved ones. The last house first, the rest in order; past every house's room the acorns are lost.
    void HousesAt(int lastHouseFood, int otherFood, bool inMenu)
    {
        // The second house stands last, the one filled and emptied first.
        Player.house = Player.houses[1];
        Player.houses[1].curFood = lastHouseFood;
        Player.houses[0].curFood = otherFood;
        if (inMenu)
        {
            GameHost.Quit();   // saves
            Boot();
        }
    }

    static int[] Food(bool inMenu)
    {
        // In the menu the saved houses are read, not the scene's.
        return inMenu
            ? new[] { Player.loadedData.houses[0].curFood, Player.loadedData.houses[1].curFood }
            : new[] { Player.houses[0].curFood, Player.houses[1].curFood };
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AddCornAndSpendCornGoThroughTheLastHouseFirst(bool inMenu)
    {
        Play();
        HousesAt(15, 10, inMenu);
        // 5 fill the last house from 15 to 20, the other 7 take the first from 10 to 17.
        Player.AddCorn(12);
        Assert.Equal(new[] { 17, 20 }, Food(inMenu));
        // Counts all 12 given, not what found room.
        Assert.Equal(12, Player.totalCornForGame);
        // 20 from the last house, the other 2 from the first: 17 to 15.
        Player.SpendCorn(22);
        Assert.Equal(new[] { 15, 0 }, Food(inMenu));
        // 20 and 5 fill both houses; the other 25 are lost.
        Player.AddCorn(50);
        Assert.Equal(new[] { 20, 20 }, Food(inMenu));
        Player.UpdateTotalCorn();
        // 20 + 20.
        Assert.Equal(40, Player.totalCornAmount);
        AssertNoExceptions();
    }

    // When the last house holds the whole amount, SpendCorn takes it there only.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SpendCornTakesTheAmountOnce(bool inMenu)
    {
        Play();
        HousesAt(10, 10, inMenu);
        Player.SpendCorn(5);
        // 5 taken from the last house; the first keeps its 10.
        Assert.Equal(new[] { 10, 5 }, Food(inMenu));
        AssertNoExceptions();
    }
}
