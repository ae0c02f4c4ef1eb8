// Stand-in for the Unity engine (not the engine): scenes, time, the console and saved records.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Destroys what DontDestroyOnLoad does not keep and builds the named scene.</summary>
        public static void LoadLevel(string name)
        {
            Host.loadLevel(name);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in a key=value text file whose path the host sets.</summary>
    public static class PlayerPrefs
    {
        internal static string path;
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> load()
        {
            if (values != null) return values;
            values = new Dictionary<string, int>();
            if (path != null && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    int value;
                    // A line that has no key before '=' or no integer after it is dropped on load,
                    // so the next Save loses it.
                    if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value)) values[line.Substring(0, eq)] = value;
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return load().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            load()[key] = value;
        }

        public static void Save()
        {
            // With no path set, nothing is ever written, unlike Unity, which keeps PlayerPrefs on
            // disk.
            if (path == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in load()) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(path, lines);
        }
    }
}
