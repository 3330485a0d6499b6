// Stand-in for the Unity engine's Application, Time, Screen, Input, Debug, PlayerPrefs and Resources, as the
// console player feeds and reads them: PlayerPrefs are saved to a file under Application.persistentDataPath,
// Resources reads text assets shipped beside the game and answers missing art with blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>The game's own platform.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { return Engine.dataPath; } }
        public static string loadedLevelName { get { return Engine.loadedLevelName; } }
        /// <summary>
        /// Always true in this stub, while Unity gives false when code runs in the editor outside
        /// play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.loadAsync(levelName); }

        /// <summary>
        /// Records and logs the address instead of opening it, as Unity does with the system's
        /// handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.openedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit() { Engine.quit(); }
    }

    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280 here, whatever the display, where Unity reports the current
        /// resolution.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>Fed by the console player: the pointer (one finger), its button, and key presses.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool pressed, pressedThisFrame, releasedThisFrame;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>
        /// Only button 0 can be pressed in this stub; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && pressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressedThisFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && releasedThisFrame; }

        /// <summary>A key goes down for the next frame.</summary>
        public static void SimulateKey(KeyCode key) { down.Add(key); }

        /// <summary>Puts the pointer at screen pixels, pressed or not, for the next frame.</summary>
        public static void SimulatePointer(Vector2 position, bool isPressed)
        {
            mousePosition = new Vector3(position.x, position.y, 0);
            if (isPressed && !pressed) pressedThisFrame = true;
            if (!isPressed && pressed) releasedThisFrame = true;
            pressed = isPressed;
        }

        internal static void endFrame()
        {
            down.Clear();
            pressedThisFrame = releasedThisFrame = false;
        }

        internal static void reset()
        {
            endFrame();
            pressed = false;
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Where log lines go; the console by default. Errors are also kept in Engine.errors.</summary>
        public static Action<LogType, string> sink = (type, text) => Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);

        public static void Log(object message) { write(LogType.Log, message); }
        /// <summary>
        /// The context object is ignored here, where Unity uses it to link the message to that
        /// object.
        /// </summary>
        public static void Log(object message, Object context) { write(LogType.Log, message); }
        public static void LogWarning(object message) { write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { write(LogType.Warning, message); }
        public static void LogError(object message) { write(LogType.Error, message); }
        public static void LogError(object message, Object context) { write(LogType.Error, message); }
        public static void LogException(Exception e) { write(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        static void write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Error || type == LogType.Exception) Engine.errors.Add(text);
            sink(type, text);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static string file { get { return Path.Combine(Engine.dataPath, "PlayerPrefs.json"); } }

        internal static void load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(file)) return;
            var doc = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file));
            foreach (var pair in doc)
            {
                JsonElement e = pair.Value;
                if (e.ValueKind == JsonValueKind.String) values[pair.Key] = e.GetString();
                else if (e.TryGetInt32(out int i)) values[pair.Key] = i;
                else values[pair.Key] = e.GetSingle();
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.dataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Folder of the text assets shipped beside the game (src/Resources, copied to the output).</summary>
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                GameObject prefab = Engine.prefab(path);
                if (prefab != null || type == typeof(GameObject)) return prefab;
            }
            // Any texture or audio path gives a new blank asset here, even when nothing exists
            // there, while Unity returns null for a missing asset.
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(4, 4) { name = Path.GetFileName(path) };
            if (type == typeof(AudioClip)) return new AudioClip { name = Path.GetFileName(path) };
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
            if (file == null) return null;
            byte[] bytes = File.ReadAllBytes(file);
            return new TextAsset { name = Path.GetFileName(path), bytes = bytes, text = System.Text.Encoding.UTF8.GetString(bytes) };
        }
    }
}
