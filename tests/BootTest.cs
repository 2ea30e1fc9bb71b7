/*
 * Boots the game, waits one second, then checks the menu's level and IceCornAmountText texts, the
 * finished data load, and that nothing threw.
 */
using Xunit;

public class BootTest : GameTest
{
    [Fact]
    public void PreloadStartsTheManagersAndOpensTheMenu()
    {
        Boot();
        Wait(1);
        Assert.Contains("text   WindowMenu/LevelText: 1", GameHost.Screen());
        Assert.Contains("text   WindowMenu/IceCornAmountText:  0/20", GameHost.Screen());
        Assert.True(Player.dataLoadComplete);
        AssertNoExceptions();
    }
}
