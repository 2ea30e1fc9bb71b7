// Stand-in for Unity's PlayerPrefs (UnityEngine): keyed ints (all the game stores) kept in <persistentDataPath>playerprefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints;

        static string FilePath => Application.persistentDataPath + "playerprefs.json";

        static Dictionary<string, int> Data
        {
            get
            {
                if (ints == null)
                {
                    ints = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, int>();
                }
                return ints;
            }
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Data.TryGetValue(key, out int v) ? v : 0;
        }

        public static void SetInt(string key, int value)
        {
            Data[key] = value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        // Forgets what is in memory, so the next read comes from the file again.
        internal static void Reload()
        {
            ints = null;
        }
    }
}
