// Example: the gm debug helpers (bradaTia.gm) on the game's menu, booted through the host; saves go to a
// folder of its own under the temp directory. Run: dotnet run --project examples/GmHelpers
using System;
using System.IO;
using System.Linq;
using bradaTia;
using UnityEngine;

// Checks the debug keys every frame, as the helpers' own comment shows.
public class DebugKeys : MonoBehaviour
{
    void Update()
    {
        gm.gmst_keydown(() => { gm.gmst_showAll(); });
    }
}

public static class Program
{
    public static int Main()
    {
        string saves = Path.Combine(Path.GetTempPath(), "squirrel-gm-example") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(saves);
        if (!GameHost.Boot(saves))
        {
            Console.WriteLine("error: the menu did not open");
            return 1;
        }
        new GameObject("DebugKeys").AddComponent<DebugKeys>();
        GameHost.Hold("P", 1.2f);   // P prints every object's path (keys are read from the first second on)
        GameHost.Hold("S", 10.2f);  // S prints the scene (a key is read again 10 s after the last one)

        GameObject menu = Managers.windowManager.windowMenuObject;
        GameObject level = menu.transform.Find("LevelText").gameObject;
        Console.WriteLine("path: " + gm.gmst_getThePath(level));
        gm.gmst_findChangeText2(menu, "LevelText", "99", 5);
        Console.WriteLine("screen: " + GameHost.Screen().First(line => line.Contains("LevelText")));
        gm.gmst_findTheGameObjMiLi(menu, "QuitButton");
        Console.WriteLine("QuitButton on screen: " + GameHost.Screen().Any(line => line.Contains("QuitButton")));
        gm.gmst_getGameObjectScript(level);
        gm.gmst_getTheButtonScript(menu.transform.Find("PlayButton").gameObject);
        GameHost.Quit();
        return 0;
    }
}
