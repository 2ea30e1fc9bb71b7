// Stand-in for Unity's SceneManagement (UnityEngine.SceneManagement): scenes are builders the host registers; a load happens at end of frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists here, while Unity's LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<string> names = new List<string>();
        internal static readonly List<Action> builders = new List<Action>();
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static string pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // Loads at the end of this frame.
        public static void LoadScene(string sceneName)
        {
            if (!names.Contains(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pending = sceneName;
        }

        /// <summary>
        /// Returns nothing and queues the load exactly as LoadScene does, unlike Unity, whose
        /// LoadSceneAsync returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }

        // Destroys every root object not kept by DontDestroyOnLoad, builds the new scene, then raises sceneLoaded.
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            string sceneName = pending;
            pending = null;
            foreach (GameObject go in PlayerLoop.objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                {
                    PlayerLoop.DestroyNow(go);
                }
            }
            PlayerLoop.Compact();
            int index = names.IndexOf(sceneName);
            active = new Scene { name = sceneName, buildIndex = index };
            builders[index]();
            if (sceneLoaded != null)
            {
                foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
                {
                    try
                    {
                        handler(active, LoadSceneMode.Single);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        internal static void Reset()
        {
            active = new Scene { name = "", buildIndex = -1 };
            pending = null;
            sceneLoaded = null;
        }
    }
}
