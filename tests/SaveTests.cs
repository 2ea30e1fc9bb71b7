// Job 17: quitting saves data.dat (with check.dat, its SHA-1) and ManagersData.dat; the next start loads them.
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

public class SaveTests : GameTest
{
    string DataFile => dataPath + "data.dat";

    // Plays, stores acorns in a house, raises the level and the ice acorns, then quits.
    void PlayAndQuit()
    {
        Play();
        Player.level = 3;
        Player.houses[1].curFood = 15;
        Managers.itemManager.curIceCorns = 4;
        GameHost.Quit();
    }

    [Fact]
    public void QuittingSavesAndTheNextStartLoadsLevelAcornsAndItems()
    {
        PlayAndQuit();
        Assert.True(File.Exists(dataPath + "ManagersData.dat"));
        Assert.Equal(SHA1.HashData(File.ReadAllBytes(DataFile)), File.ReadAllBytes(dataPath + "check.dat"));

        Boot();
        var screen = GameHost.Screen();
        Assert.Contains("text   WindowMenu/LevelText: 3", screen);
        Assert.Contains("text   WindowMenu/CornAmountText:  x 15", screen);
        Assert.Contains("text   WindowMenu/IceCornAmountText:  4/20", screen);
        Assert.Equal(120, Player.maxHealth);

        // The forest loads the save again: the stats stay those of level 3.
        PlayFromMenu();
        Assert.Equal((120, 130, 11), (Player.maxHealth, Player.maxExp, Player.attackDamage));
        AssertNoExceptions();
    }

    // A ManagersData.dat that can't be read is logged; the game still plays, and the next quit saves it.
    [Fact]
    public void AnUnreadableManagersDataIsLoggedAndTheGameStillSaves()
    {
        File.WriteAllText(dataPath + "ManagersData.dat", "garbage\n");
        Play();
        Assert.Contains("SaveManager.cs LoadData()", Log);
        Assert.Equal("Main", Windows.levelName);
        GameHost.Quit();
        Assert.NotEqual("garbage\n", File.ReadAllText(dataPath + "ManagersData.dat"));
        AssertNoExceptions();
    }

    // Quitting from the menu saves what was loaded (SaveGame's menu branch), so nothing is lost.
    [Fact]
    public void QuittingFromTheMenuKeepsTheLoadedSave()
    {
        PlayAndQuit();
        Boot();
        GameHost.Quit();

        Boot();
        var screen = GameHost.Screen();
        Assert.Contains("text   WindowMenu/LevelText: 3", screen);
        Assert.Contains("text   WindowMenu/CornAmountText:  x 15", screen);
        Assert.Contains("text   WindowMenu/IceCornAmountText:  4/20", screen);
        AssertNoExceptions();
    }

    [Fact]
    public void ATamperedSaveIsRefusedWhenTheCheckSumIsOn()
    {
        PlayAndQuit();
        byte[] data = File.ReadAllBytes(DataFile);
        data[data.Length - 1] ^= 1;
        File.WriteAllBytes(DataFile, data);

        Boot();
        Assert.Contains("text   WindowMenu/LevelText: 1", GameHost.Screen());
        Assert.False(Player.haveData);
        Assert.False(File.Exists(DataFile));
        AssertNoExceptions();
    }
}
