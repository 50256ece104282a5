// Stand-in for the Unity engine's runtime: game time, input, screen, application, player prefs and
// the log, and Host, through which the program that stands in for the engine runs the frames.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>Game time of the last frame: timeScale over Host.FramesPerSecond.</summary>
        public static float deltaTime;
    }

    public static class Input
    {
        public static Vector3 acceleration;

        public static Vector3 mousePosition;

        internal static KeyCode released;

        public static bool GetKeyUp(KeyCode key)
        {
            return released == key;
        }
    }

    public static class Screen
    {
        public static int height = 480;
    }

    public static class Application
    {
        public static RuntimePlatform platform;

        public static string bundleIdentifier;

        /// <summary>The scene loaded by LoadLevel; null while this scene runs.</summary>
        public static string loadedLevelName;

        internal static string levelToLoad;

        /// <summary>Takes effect at the end of the frame: the scene's objects are gone then.</summary>
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("[open] " + url);
        }
    }

    /// <summary>Whole numbers by key; Save writes them to the file, read back at the next start.</summary>
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";

        internal static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] pair = line.Split('\t');
                            values[pair[0]] = int.Parse(pair[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(file, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>The engine's loop: the scene's objects, frames of game time, and what is due in them.</summary>
    public static class Host
    {
        public const int FramesPerSecond = 50;

        public static List<GameObject> objects = new List<GameObject>();

        private static double now;

        private static List<KeyValuePair<double, Action>> due = new List<KeyValuePair<double, Action>>();

        /// <summary>Starts a new scene: no objects, game time 0, prefs read again from their file.</summary>
        public static void Reset()
        {
            objects.Clear();
            due.Clear();
            now = 0;
            Time.timeScale = 1;
            Input.acceleration = Vector3.zero;
            Application.loadedLevelName = null;
            Application.levelToLoad = null;
            PlayerPrefs.values = null;
        }

        internal static void Schedule(float delay, Action action)
        {
            due.Add(new KeyValuePair<double, Action>(now + delay, action));
        }

        /// <summary>One frame: Start where it is due, Update, then the Invokes and coroutines whose time has come.</summary>
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / FramesPerSecond;
            now += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.started)
                {
                    behaviour.Call("Update", null);
                }
            }
            List<KeyValuePair<double, Action>> ready = due.FindAll(delegate(KeyValuePair<double, Action> item) { return item.Key <= now + 1e-6; });
            ready.Sort(delegate(KeyValuePair<double, Action> a, KeyValuePair<double, Action> b) { return a.Key.CompareTo(b.Key); });
            foreach (KeyValuePair<double, Action> item in ready)
            {
                due.Remove(item);
                item.Value();
            }
            Input.released = KeyCode.None;
            if (Application.levelToLoad != null)
            {
                Application.loadedLevelName = Application.levelToLoad;
                objects.Clear();
                due.Clear();
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * FramesPerSecond) && Application.loadedLevelName == null; i++)
            {
                Frame();
            }
        }

        /// <summary>Releases the key during the next frame.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            Input.released = key;
        }

        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject obj in objects.ToArray())
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.Components)
                    {
                        MonoBehaviour behaviour = component as MonoBehaviour;
                        if (behaviour != null && behaviour.enabled)
                        {
                            running.Add(behaviour);
                        }
                    }
                }
            }
            return running;
        }
    }
}
