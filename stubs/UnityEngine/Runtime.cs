// Stand-in for Unity's runtime services: Debug, Screen, Application, Input, GUI (draws recorded for
// the host's `show`), PlayerPrefs (persisted to a file) and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Unity's Debug.Log writes to the Unity console and player log, but this stub writes only
        /// to standard error.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and height are read-only and report the real display. Here they are
        /// plain fields fixed at 1280 by 720 unless the host sets them.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        /// The device's id: a setting of the host.
        public static string deviceUniqueIdentifier = "stand-in-device";
    }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxPlayer, Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// Settings of the host: the platform the game believes it runs on and its network.
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool QuitCalled { get; private set; }
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadSceneAsync(name);
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        /// <summary>
        /// Unity's Application.Quit ends the player. This stub only sets QuitCalled and logs, so
        /// frames keep running.
        /// </summary>
        public static void Quit() { QuitCalled = true; Debug.Log("Application.Quit"); }
        /// Opens a page in the phone's browser: the stand-in logs it.
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
    }

    /// The host's pointer: the host presses, moves and releases it; the scripts read it.
    public static class Input
    {
        static bool down, wasDown;
        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches => Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
            ? (down ? new[] { new Touch { position = mousePosition } } : new Touch[0]) : new Touch[0];
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down && !wasDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !down && wasDown;

        public static void Press(Vector3 position) { down = true; mousePosition = position; }
        public static void Move(Vector3 position) => mousePosition = position;
        public static void Release() => down = false;
        internal static void EndFrame() => wasDown = down;
        internal static void Reset() { down = wasDown = false; mousePosition = Vector3.zero; }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) => DrawTexture(position, image, ScaleMode.StretchToFill, true);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image, scaleMode, true);
        /// <summary>
        /// Unity draws the texture. This stub only records the texture's name and rect in
        /// Engine.Drawn, and it ignores scaleMode and alphaBlend.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) =>
            Engine.Drawn.Add((image == null ? "(none)" : image.name) + " " + position);
    }

    /// Saved preferences, kept in a text file (key, kind and value a line) so that they survive a
    /// restart. The file is `PlayerPrefs.txt` in the working folder unless FilePath names another.
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> values;
        public static string FilePath
        {
            get => path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
            }
            return b.ToString();
        }

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        /// <summary>
        /// Unity keeps changes in memory until Save or quit. Here every set, and every delete that
        /// removes a key, rewrites the whole file at once.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }

        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var v) && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    /// Marks the stand-in's own scene types (NGUI's) that an unset inspector field gets a blank
    /// placeholder of, as the engine's types do. Not part of Unity's API.
    [AttributeUsage(AttributeTargets.Class, Inherited = true)] public sealed class StandIn : Attribute { }
}
