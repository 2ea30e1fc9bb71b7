// Quitting saves data.dat (with check.dat, its SHA-1) and ManagersData.dat; the next start loads them.
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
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

    // Changes the saved data.dat as another version of the game might have written it, with its check sum.
    void RewriteSave(Action<PlayerManager.SaveData> change)
    {
        var formatter = new BinaryFormatter();
        PlayerManager.SaveData data;
        using (var file = File.OpenRead(DataFile))
        {
            data = (PlayerManager.SaveData)formatter.Deserialize(file);
        }
        change(data);
        using (var file = File.Create(DataFile))
        {
            formatter.Serialize(file, data);
        }
        // check.dat must hold the SHA-1 of the bytes just written, or the next start refuses the
        // rewritten save as tampered.
        File.WriteAllBytes(dataPath + "check.dat", SHA1.HashData(File.ReadAllBytes(DataFile)));
    }

    [Fact]
    public void QuittingSavesAndTheNextStartLoadsLevelAcornsAndItems()
    {
        PlayAndQuit();
        Assert.True(File.Exists(dataPath + "ManagersData.dat"));
        // check.dat holds the raw 20-byte SHA-1 digest of data.dat, compared byte for byte.
        Assert.Equal(SHA1.HashData(File.ReadAllBytes(DataFile)), File.ReadAllBytes(dataPath + "check.dat"));

        Boot();
        var screen = GameHost.Screen();
        Assert.Contains("text   WindowMenu/LevelText: 3", screen);
        Assert.Contains("text   WindowMenu/CornAmountText:  x 15", screen);
        Assert.Contains("text   WindowMenu/IceCornAmountText:  4/20", screen);
        // 120 is the maximum health at level 3, so loading applies the level's stats and not only
        // the menu label.
        Assert.Equal(120, Player.maxHealth);

        // The forest loads the save again: the stats stay those of level 3.
        PlayFromMenu();
        // The three stats are compared at once as a tuple.
        Assert.Equal((120, 130, 11), (Player.maxHealth, Player.maxExp, Player.attackDamage));
        AssertNoExceptions();
    }

    // A ManagersData.dat that can't be read is logged and taken as a missing one: the season clock of a level 12
    // squirrel starts at 30 % of the season; the game still plays, and the next quit saves it.
    [Fact]
    public void AnUnreadableManagersDataIsLoggedAndTakenAsMissing()
    {
        Play();
        Player.level = 12;
        GameHost.Quit();
        // Plain text is not a stream the loader can read, so the load fails and is logged.
        File.WriteAllText(dataPath + "ManagersData.dat", "garbage\n");
        Boot();
        Assert.Contains("SaveManager.cs LoadData()", Log);
        // The clock is set a little after start, so it is polled for up to 1 s.
        Assert.True(WaitFor(() => Managers.seasonManager.curSeason_Cooldown_Mins > 0, 1));
        // Compared to 4 decimal places so float rounding of 30 % of the interval doesn't fail the
        // test.
        Assert.Equal(Managers.seasonManager.season_Interval_Min[0] * 0.3f, Managers.seasonManager.curSeason_Cooldown_Mins, 4);
        PlayFromMenu();
        Assert.Equal("Main", Windows.levelName);
        GameHost.Quit();
        // The quit overwrote the unreadable file with a new save.
        Assert.NotEqual("garbage\n", File.ReadAllText(dataPath + "ManagersData.dat"));
        AssertNoExceptions();
    }

    // Gold acorn states for more acorns than the summer scene holds: the scene's acorns take theirs and it plays.
    [Fact]
    public void ASaveWithMoreGoldAcornStatesThanTheSceneLoads()
    {
        PlayAndQuit();
        // A new bool array is all false, so no acorn counts as taken and every scene acorn stays
        // active despite the two extra entries.
        RewriteSave(data => data.goldCornsState = new bool[data.goldCornsState.Length + 2]);
        Play();
        Assert.Equal(120, Player.maxHealth);
        Assert.All(Player.goldCorns, corn => Assert.True(corn.gameObject.activeSelf));
        AssertNoExceptions();
    }

    // A save with no gold acorn states (one made in the menu only) is saved again in winter.
    [Fact]
    public void WinterSavesASaveWithoutGoldAcornStates()
    {
        PlayAndQuit();
        RewriteSave(data => data.goldCornsState = null);
        Boot();
        // Set in the menu before playing, so the Winter scene is the one that loads.
        Managers.seasonManager.curSeason = SeasonManager.Season.WINTER;
        PlayFromMenu();
        Assert.Equal("Winter", Windows.levelName);
        Player.level = 4;
        GameHost.Quit();
        Boot();
        Assert.Contains("text   WindowMenu/LevelText: 4", GameHost.Screen());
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

    // A tampered data.dat, or one whose check.dat is gone, is refused and cleared; the menu opens on a new game.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ATamperedSaveIsRefusedWhenTheCheckSumIsOn(bool checkSumGone)
    {
        PlayAndQuit();
        if (checkSumGone)
        {
            File.Delete(dataPath + "check.dat");
        }
        else
        {
            byte[] data = File.ReadAllBytes(DataFile);
            // Flipping the lowest bit of the last byte changes one bit only, and the stored hash
            // no longer matches.
            data[data.Length - 1] ^= 1;
            File.WriteAllBytes(DataFile, data);
        }

        Boot();
        Assert.Contains("text   WindowMenu/LevelText: 1", GameHost.Screen());
        Assert.False(Player.haveData);
        // The refused save is deleted, not only ignored.
        Assert.False(File.Exists(DataFile));
        AssertNoExceptions();
    }
}
