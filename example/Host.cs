// The host's part of the engine: starts the player, and turns a user's commands into taps, frames and
// a printout of the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
    /// Starts the player afresh with the splash scene. PlayerPrefs persist in prefsFile (default
    /// PlayerPrefs.txt in the working folder).
    public static void Start(string prefsFile = null)
    {
        if (prefsFile != null) PlayerPrefs.FilePath = prefsFile;
        Resources.Root = Path.Combine(Scenes.ProjectDir, "Resources");
        var server = GameServer.GameServer.Shared(Path.Combine(Scenes.ProjectDir, "stubs", "GameServer", "settings.json"));
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        AndroidDevice.Reset();
        Engine.Reset();
        DropSharedState();
        drawnSinceShow.Clear();
        Engine.SceneLoader = Scenes.Build;
        Engine.LoadScene("splash");
    }

    public static void Stop() { }

    static Dictionary<FieldInfo, object> firstValues;

    /// As a new process has them: the game's shared instances (Singleton<T>, and its classes' own
    /// static instances) are made afresh, its components' static references and its static event
    /// handlers dropped, and its static flags, numbers and texts set back to their first values.
    static void DropSharedState()
    {
        const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        var types = typeof(GameRunningData).Assembly.GetTypes()
            .Where(t => !t.IsGenericTypeDefinition && t.Namespace != "UnityEngine" && t.Namespace != "GameServer").ToList();
        var fields = types.SelectMany(t => t.GetFields(statics)).Where(f => !f.IsInitOnly && !f.IsLiteral).ToList();
        if (firstValues == null)
        {
            ExMethod.Init();
            firstValues = fields.Where(f => f.FieldType.IsValueType || f.FieldType == typeof(string)).ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (var t in types.Where(t => t.IsClass))
            typeof(Singleton<>).MakeGenericType(t).GetField("instance", statics).SetValue(null, null);
        foreach (var f in fields)
        {
            if (firstValues.TryGetValue(f, out var first)) f.SetValue(null, first);
            else if (f.FieldType == f.DeclaringType && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                f.SetValue(null, f.GetValue(null) == null ? null : Activator.CreateInstance(f.FieldType, true));
            else if (f.DeclaringType.TypeInitializer == null || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                f.SetValue(null, null);
        }
    }

    /// Runs one command: `tap OBJECT [METHOD]`, `touch [DIRECTION]`, `type OBJECT TEXT`, `wait SECONDS`,
    /// `show`, `quit`.
    /// False on quit.
    public static bool Execute(string line, TextWriter output)
    {
        var words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        try
        {
            switch (words[0])
            {
                case "tap" when words.Length >= 2: Tap(words[1], words.Length > 2 ? words[2] : null); break;
                case "touch": Touch(words.Length > 1 ? words[1] : null); break;
                case "type" when words.Length >= 3: Type(words[1], string.Join(" ", words.Skip(2))); break;
                case "wait" when words.Length == 2: Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "show": output.Write(Show()); break;
                case "quit": return false;
                default: output.WriteLine("commands: tap OBJECT [METHOD] | touch [left|right|up|down] | type OBJECT TEXT | wait SECONDS | show | quit"); break;
            }
        }
        catch (Exception e) { output.WriteLine("error: " + e.Message); }
        return true;
    }

    /// The active object of that name (or path ending in it): the last made wins, as the newest
    /// is the one on top.
    public static GameObject Find(string name) =>
        Engine.AllObjects().LastOrDefault(g => g.activeInHierarchy && (g.name == name || ("/" + Scenes.PathOf(g)).EndsWith("/" + name)));

    /// A tap on an object: its button's onClick, or METHOD called on it as an editor-wired button does.
    /// It reaches only what a player could tap: a shown button, or a handler of a shown panel or tip.
    public static void Tap(string name, string method = null)
    {
        var go = Find(name) ?? throw new ArgumentException("no active object " + name);
        if (method == null)
        {
            var button = go.GetComponent<NGUIButton>() ?? throw new ArgumentException(name + " has no button");
            button.OnClick();
            return;
        }
        foreach (var c in go.GetComponents<MonoBehaviour>())
            if (IsHandler(c, method) && new EventDelegate(c, method).Execute()) return;
        throw new ArgumentException(name + " has no handler " + method);
    }

    /// A panel's or tip's button handler (Invoke_…), not a manager's method nor a delivery that a
    /// video answers (…VideoSuccess).
    static bool IsHandler(MonoBehaviour c, string method) =>
        (c.GetType().Name.Contains("Panel") || c.GetType().Name.EndsWith("Tip")) && !method.EndsWith("VideoSuccess")
        && new[] { "Invoke_", "Inovke_", "_invoke_" }.Any(method.StartsWith);

    /// A finger on the screen: a touch in place, or a swipe of 200 pixels left, right, up or down.
    public static void Touch(string direction = null)
    {
        var centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        var move = direction switch
        {
            null => Vector3.zero, "left" => Vector3.left, "right" => Vector3.right, "up" => Vector3.up, "down" => Vector3.down,
            _ => throw new ArgumentException("touch left, right, up or down"),
        };
        Input.Press(centre);
        Engine.Frame();
        Input.Move(centre + move * 200f);
        Input.Release();
        Engine.Frame();
    }

    /// Text typed into the input field of an object.
    public static void Type(string name, string text)
    {
        var input = Find(name)?.GetComponent<UIInput>() ?? throw new ArgumentException(name + " has no input field");
        input.value = text;
    }

    /// The textures OnGUI drew since the last `show`, each once, in the order first drawn.
    static readonly List<string> drawnSinceShow = new List<string>();

    public static void Wait(float seconds) => Engine.Run(seconds, () =>
    {
        foreach (var d in Engine.Drawn)
        {
            var texture = d.Substring(0, d.IndexOf(' '));
            if (!drawnSinceShow.Contains(texture)) drawnSinceShow.Add(texture);
        }
    });

    /// The screen: every active object with its label text, sprite and button, then what OnGUI drew
    /// in the last frame and since the last show.
    public static string Show()
    {
        var b = new StringBuilder();
        b.AppendLine($"scene {Engine.CurrentScene}, time {Time.time:F2}s");
        foreach (var root in Engine.Roots) Print(root, 0, b);
        foreach (var d in Engine.Drawn) b.AppendLine("drawn: " + d);
        if (drawnSinceShow.Count > 0) b.AppendLine("drawn since the last show: " + string.Join(", ", drawnSinceShow));
        drawnSinceShow.Clear();
        return b.ToString();
    }

    static void Print(GameObject g, int depth, StringBuilder b)
    {
        if (!g.activeInHierarchy) return;
        b.Append(' ', depth * 2).Append(g.name);
        var label = g.GetComponent<UILabel>();
        if (label != null && label.text.Length > 0) b.Append(" \"").Append(label.text).Append('"');
        var sprite = g.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled && sprite.spriteName.Length > 0) b.Append(" [").Append(sprite.spriteName).Append(']');
        if (g.GetComponent<NGUIButton>() != null) b.Append(" (button)");
        b.AppendLine();
        foreach (Transform child in g.transform) Print(child.gameObject, depth + 1, b);
    }
}
