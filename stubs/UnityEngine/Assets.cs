// Stand-in for Unity's assets and Resources: Resources.Load reads Resources/<path>.* (text files as
// TextAsset, a .prefab as a text file listing its component types, one a line); art that is no file
// of ours (Texture, Material, AudioClip...) loads as a blank placeholder. Also the rendering types
// the scripts name (Renderer, Material, Shader, Camera, Light, RenderSettings, Animation, AudioSource).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; } = 64;
        public virtual int height { get; set; } = 64;
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { public float length = 1f; }
    public class AnimationClip : Object { public float length = 1f; }
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        /// <summary>
        /// Re-encodes the text as UTF-8 instead of giving the file's raw bytes as Unity does, so a
        /// binary file does not come back unchanged.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader of that name in this stub, unlike Unity, which gives null
        /// for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        public Shader shader { get; set; } = new Shader { name = "Diffuse" };
        public Texture mainTexture { get; set; }
        public Color color { get => colors["_Color"]; set => colors["_Color"] = value; }
        public Material() { }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; colors = new Dictionary<string, Color>(source.colors); }
        /// <summary>
        /// True only for _Color and names already passed to SetColor, whatever the shader; Unity
        /// answers from the shader's own properties.
        /// </summary>
        public bool HasProperty(string property) => colors.ContainsKey(property);
        public void SetColor(string property, Color c) => colors[property] = c;
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled { get; set; } = true;
        /// <summary>
        /// material and sharedMaterial share one slot here, so changing one changes the other; in
        /// Unity, reading material gives the renderer its own copy of the shared material.
        /// </summary>
        public Material material { get => mats[0]; set => mats[0] = value; }
        public Material sharedMaterial { get => mats[0]; set => mats[0] = value; }
        public Material[] materials { get => mats; set => mats = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public static Camera main => Engine.AllObjects().Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// The stand-in renders nothing: world x/y map onto the screen around its centre, one unit a pixel.
        public Vector3 WorldToScreenPoint(Vector3 p) { var d = p - transform.position; return new Vector3(Screen.width / 2f + d.x, Screen.height / 2f + d.y, d.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
    }

    public class Light : Behaviour { public Color color { get; set; } = Color.white; public float intensity { get; set; } = 1f; }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static Color ambientLight { get; set; }
        public static Material skybox { get; set; } = new Material { name = "skybox" };
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public float length = 1f, speed = 1f, time;
        public WrapMode wrapMode;
    }

    /// Plays named clips in simulated time: a clip lasts its length (one second unless set) and a
    /// looping clip plays until stopped. No pose is computed.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;
        float endTime;
        public WrapMode wrapMode { get; set; }
        public AnimationClip clip;
        /// <summary>
        /// An unknown name makes a new state lasting one second here, where Unity gives null for a
        /// clip the component does not hold.
        /// </summary>
        public AnimationState this[string name] { get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name }; return s; } }
        public bool isPlaying => playing != null && (WrapOf(playing) == WrapMode.Loop || Time.time < endTime);
        public string Playing => isPlaying ? playing.name : null;
        public int GetClipCount() => Math.Max(states.Count, 1);
        public bool IsPlaying(string name) => isPlaying && playing.name == name;
        WrapMode WrapOf(AnimationState s) => s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;

        public bool Play() => Play(clip?.name);
        /// <summary>
        /// Plays any non-empty name and returns true, even one that no clip has; Unity returns
        /// false for a missing clip.
        /// </summary>
        public bool Play(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            playing = this[name];
            playing.time = 0;
            endTime = Time.time + playing.length / Math.Max(playing.speed, 1e-3f);
            return true;
        }
        public void CrossFade(string name) => Play(name);
        /// <summary>
        /// fadeLength is ignored: the clip starts at once, with no blend.
        /// </summary>
        public void CrossFade(string name, float fadeLength) => Play(name);
        public void Stop() => playing = null;
    }

    /// Plays clips by recording what plays; nothing is heard.
    public class AudioSource : Behaviour
    {
        bool playing;
        float endTime;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying => playing && (loop || Time.time < endTime);
        public static readonly List<string> Played = new List<string>();
        public void Play() { if (clip == null) return; playing = true; endTime = Time.time + clip.length; Played.Add(clip.name); }
        public void PlayOneShot(AudioClip c) { if (c != null) Played.Add(c.name); }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }

    public static class Resources
    {
        /// The folder that holds Resources/; the host sets it, else it is found above the working folder.
        public static string Root;

        static string Dir()
        {
            if (Root != null) return Root;
            for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Root = Path.Combine(d.FullName, "Resources");
            return Root = "Resources";
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            var files = Directory.Exists(Path.GetDirectoryName(Path.Combine(Dir(), path)))
                ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Dir(), path)), Path.GetFileName(path) + ".*") : new string[0];
            var file = files.FirstOrDefault();
            string leaf = Path.GetFileName(path);
            if (file == null)
            {
                bool art = typeof(Texture).IsAssignableFrom(type) || type == typeof(Material) || type == typeof(AudioClip) || type == typeof(Sprite) || type == typeof(Font);
                if (!art) return null;
                var blank = (Object)Activator.CreateInstance(type);
                blank.name = leaf;
                return blank;
            }
            if (file.EndsWith(".prefab"))
            {
                // Each load builds a new prefab object from the file, where Unity hands back the
                // one loaded asset.
                var prefab = Prefab(leaf, File.ReadAllLines(file));
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            return new TextAsset { name = leaf, text = File.ReadAllText(file) };
        }

        /// A prefab: a GameObject outside the scene with the listed components (a line
        /// `Child/Path: Type` puts a component on a child object, `Child/Path: inactive` saves it hidden;
        /// `Type.field = Child, ...` sets a reference; `Child/Path/NGUIButton.onClick = Type.Method` wires a button).
        static GameObject Prefab(string name, string[] lines)
        {
            var go = new GameObject(name);
            Engine.RemoveRoot(go);
            go.isAsset = true;
            foreach (var raw in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                if (raw.Contains('=')) { SetReference(go, raw); continue; }
                var target = go;
                var typeName = raw;
                int colon = raw.IndexOf(':');
                if (colon > 0)
                {
                    typeName = raw.Substring(colon + 1).Trim();
                    foreach (var part in raw.Substring(0, colon).Trim().Split('/'))
                    {
                        var child = target.transform.Find(part)?.gameObject;
                        if (child == null) { child = new GameObject(part); child.transform.SetParent(target.transform, false); }
                        target = child;
                    }
                }
                if (typeName.Length == 0) continue;
                if (typeName == "inactive") { target.SetActive(false); continue; }
                var type = FindType(typeName) ?? throw new InvalidOperationException("Prefab " + name + ": no type " + typeName);
                if (target.GetComponent(type) == null) target.AddComponent(type);
            }
            return go;
        }

        /// A line `Type.field = Child/Path[, ...]`: the root's Type component refers to those children
        /// (a GameObject, Transform or component field, or an array of them), as a saved prefab does.
        static void SetReference(GameObject go, string line)
        {
            var sides = line.Split('=');
            var left = sides[0].Trim();
            int dot = left.LastIndexOf('.'), slash = left.LastIndexOf('/');
            var owner = slash < 0 ? go : go.transform.Find(left.Substring(0, slash)).gameObject;
            var comp = owner.GetComponent(FindType(left.Substring(slash + 1, dot - slash - 1)));
            var field = comp.GetType().GetField(left.Substring(dot + 1), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (field.GetValue(comp) is List<EventDelegate> onClick)
            {
                var handler = sides[1].Trim().Split('.');
                onClick.Add(new EventDelegate((MonoBehaviour)go.GetComponent(FindType(handler[0])), handler[1]));
                return;
            }
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            var refs = sides[1].Split(',').Select(p => go.transform.Find(p.Trim()).gameObject)
                .Select(g => type == typeof(GameObject) ? g : type == typeof(Transform) ? g.transform : (object)g.GetComponent(type)).ToArray();
            // The blank placeholder that the reference takes the place of goes, as a saved prefab holds none.
            var old = field.GetValue(comp) is Component oc ? oc.gameObject : field.GetValue(comp) as GameObject;
            if (old != null && old.transform.parent == comp.transform && old.name == field.Name && sides[1].Trim() != field.Name) old.DestroyNow();
            if (!field.FieldType.IsArray) { field.SetValue(comp, refs[0]); return; }
            var array = Array.CreateInstance(type, refs.Length);
            for (int i = 0; i < refs.Length; i++) array.SetValue(refs[i], i);
            field.SetValue(comp, array);
        }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null);

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which frees the asset.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }
}
