// Test base: boots the game on the host's scenes with its own save folder, as a player starts it,
// and keeps what the game logged so a test can check that no script threw.
using System;
using System.IO;
using System.Threading;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly object consoleLock = new object();
    readonly TextWriter originalOut;
    readonly StringWriter log = new StringWriter();
    protected readonly string dataPath;

    protected GameTest()
    {
        // A folder of its own per test, so one test's save never loads in another.
        dataPath = Path.Combine(Path.GetTempPath(), "squirrel-tests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(dataPath);
        // Held until Dispose: Console.Out belongs to the whole process, so only one test may
        // capture it at a time.
        Monitor.Enter(consoleLock);
        originalOut = Console.Out;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        // Restored before the lock is let go, so the next test captures a clean Console.
        Console.SetOut(originalOut);
        Monitor.Exit(consoleLock);
        try
        {
            // A file still open makes this throw IOException; it is let go so cleanup never fails
            // a test.
            Directory.Delete(dataPath, true);
        }
        catch (IOException)
        {
        }
    }

    // What the game printed so far.
    protected string Log => log.ToString();

    // Starts the game into the menu, with a repeatable random generator; Purchaser's static store
    // (kept by the real game for the process's life) is forgotten so each test starts the store afresh.
    protected void Boot()
    {
        // Seed 1 makes the scene's random choices repeat from run to run.
        UnityEngine.Random.InitState(1);
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Purchaser).GetField("m_StoreExtensionProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.True(GameHost.Boot(dataPath), "the menu did not open");
    }

    // Boots, then plays the season's scene from the menu as a player does, and resumes after loading.
    protected void Play()
    {
        Boot();
        PlayFromMenu();
    }

    // From the open menu into the season's scene, resumed after loading.
    protected static void PlayFromMenu()
    {
        GameHost.Click("WindowMenu.BackClose");
        // Three seconds for the season's scene to load.
        Wait(3);
        GameHost.Click("WindowLoading.BackClose");
        Wait(0.5f);
    }

    protected static void Wait(float seconds)
    {
        GameHost.Wait(seconds);
    }

    // Fails when a script threw (the engine logs exceptions instead of stopping the loop).
    protected void AssertNoExceptions()
    {
        Assert.DoesNotContain("Exception:", Log);
    }

    protected static PlayerManager Player => Managers.playerManager;

    protected static WindowManager Windows => Managers.windowManager;

    // Runs the game until the condition holds, at most the seconds; tells whether it held.
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        // Checks every 0.1 s, then once more at the end: 1 s gives at most 10 waits, and 0 s
        // checks once without running the game.
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
        {
            Wait(0.1f);
        }
        return condition();
    }

    // Walks into the first house's entrance and takes the special button, as a player enters it.
    protected static void EnterHouse()
    {
        Teleport(LevelScenes.HousePositions[0]);
        GameHost.Click("WindowGame.SpecialButton");
        Wait(0.1f);
    }

    // Moves the squirrel to a point (as walking there would) and lets the physics see it.
    protected static void Teleport(Vector3 position)
    {
        // Set directly, so no wall or path stops it; the wait lets triggers see the new place.
        Player.playerScript.transform.position = position;
        Wait(0.1f);
    }

    // Reads a private field the inspector would show.
    protected static T Field<T>(object target, string name)
    {
        // A wrong name finds no field, and GetValue on it throws NullReferenceException.
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
    }
}
