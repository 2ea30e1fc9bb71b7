// Host: the scenes of the build, in build order, registered with the engine stand-in.
using UnityEngine;

public static class Scenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("Preload", PreloadScene.Build);
        EngineHost.RegisterScene("Menu", LevelScenes.BuildMenu);
        EngineHost.RegisterScene("Main", LevelScenes.BuildMain);
        EngineHost.RegisterScene("Winter", LevelScenes.BuildWinter);
    }
}
