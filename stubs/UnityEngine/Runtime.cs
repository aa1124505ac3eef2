// A stand-in for Unity's runtime services: log, time, input, application, player prefs, resources and animation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>Seconds since the last frame.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>A folder under the working directory unless set; it ends with a separator and is created when read.</summary>
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Directory.GetCurrentDirectory(), "saves") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit() => quitting?.Invoke();
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static void SetString(string key, string value) => strings[key] = value;
        public static string GetString(string key) => strings.TryGetValue(key, out string value) ? value : "";
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>A blank placeholder: the game's art is not in the project.</summary>
    public class Sprite : Object { }

    public static class Resources
    {
        /// <summary>The prefabs that the host registers under their Resources paths.</summary>
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = path };
            if (Prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public class Animator : Component
    {
        /// <summary>The animation events that each state sends, in order, as the scene sets them.</summary>
        public readonly Dictionary<string, string[]> events = new Dictionary<string, string[]>();

        public void Play(string stateName)
        {
            if (events.TryGetValue(stateName, out string[] messages))
                foreach (string message in messages) gameObject.SendMessage(message);
        }
    }
}
