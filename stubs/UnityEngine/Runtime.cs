// Engine stand-in (not Unity): Time, Input, Screen, Application, Debug (prints to standard
// output), PlayerPrefs (saved to a file in persistentDataPath), GUI, attributes and the Android
// bridge, which prints each Java call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static Stopwatch clock = Stopwatch.StartNew();

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { Space, L, T }

    public static class Input
    {
        internal static bool held, wasHeld;
        static bool down, up;
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        internal static void NextFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
            keysThisFrame = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            held = wasHeld = down = up = false;
            pressed.Clear();
            keysThisFrame.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) { return keysThisFrame.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked in this stub, so any other button gives false, unlike Unity,
        /// which also reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
    }

    public static class Screen
    {
        /// <summary>
        /// This stub starts the screen at a fixed 1080 by 1920 that only the host changes, whereas
        /// Unity reports the real display or window size.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public enum SystemLanguage
    {
        Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Italian, Japanese, Korean, Spanish
    }

    public static class Application
    {
        public static string dataPath { get; internal set; } = "";
        public static string persistentDataPath { get; internal set; } = "";
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
    }

    public static class Debug
    {
        /// <summary>
        /// This stub always gives false, unlike Unity, which gives true in the Editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return store.ints.TryGetValue(key, out value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value) { store.ints[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return store.strings.TryGetValue(key, out value) ? value : defaultValue;
        }
        public static void SetString(string key, string value) { store.strings[key] = value; }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }
    }

    // No GUI events reach the stand-in, so a button is never pressed.
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    // Each Java call is printed; Android answers through the host's SendMessage to a named object.
    public class AndroidJavaObject
    {
        protected string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("[Android] new " + className + "(" + string.Join(", ", args) + ")");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public override string ToString() { return className; }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Android] " + className + "." + fieldName);
            // This stub does not read the Java field. It builds a new T from the dotted name and
            // an empty argument array, which fits the AndroidJavaObject constructor, unlike Unity,
            // which returns the static field's value.
            return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName, new object[0]);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
