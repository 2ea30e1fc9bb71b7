// The host's side of the stand-in (not Unity API): registers scenes, runs frames, feeds keys, quits and resets the engine between tests.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        // A scene of the build: its build index is the order of registration; build creates its objects.
        public static void RegisterScene(string name, Action build)
        {
            int index = SceneManager.names.IndexOf(name);
            if (index >= 0)
            {
                SceneManager.builders[index] = build;
                return;
            }
            SceneManager.names.Add(name);
            SceneManager.builders.Add(build);
        }

        // One frame of 0.02 s real time (Time.deltaTime = 0.02 * Time.timeScale).
        public static void Frame()
        {
            PlayerLoop.Frame();
        }

        // Frames until the seconds of real (unscaled) time have passed, or until the game asks to quit.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.frameSeconds - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                PlayerLoop.Frame();
            }
        }

        // Holds a key down or lets it go (Input reads it; a key going down counts as pressed for the next frame).
        public static void SetKey(KeyCode key, bool held)
        {
            Input.SetKey(key, held);
        }

        // OnApplicationQuit on every Behaviour of an active object.
        public static void Quit()
        {
            PlayerLoop.Broadcast("OnApplicationQuit");
        }

        // Set by Application.Quit().
        public static bool QuitRequested { get; internal set; }

        // Destroys every object (with OnDestroy), forgets the active scene and sceneLoaded handlers; time back to 0, timeScale 1;
        // keys up; PlayerPrefs read again from disk; the other stand-ins' state reset. Registered scenes stay.
        public static void Reset()
        {
            PlayerLoop.Reset();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            QuitRequested = false;
            StandInState.ResetAll();
        }
    }
}
