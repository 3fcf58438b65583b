// Stand-in for the Unity engine's player loop: the scene's objects, one frame at a time with
// simulated time (Start, Update, Invoke, coroutines, LateUpdate, OnGUI), and scene loading handed to
// the host program. Not part of Unity's API: the host (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Timer> timers = new List<Timer>();
        static AsyncOperation loading;
        static string loadingScene;

        /// Builds the named scene's objects; set by the host.
        public static Action<string> SceneLoader;
        /// What OnGUI drew in the last frame.
        public static readonly List<string> Drawn = new List<string>();
        public static float FrameTime = 1f / 30f;
        public static string CurrentScene { get; private set; } = "";

        public static IEnumerable<GameObject> Roots => roots.ToList();
        public static IEnumerable<GameObject> AllObjects()
        {
            var all = new List<GameObject>();
            foreach (var r in roots.ToList()) r.transform.Walk(all.Add);
            return all;
        }

        /// Empties the world and starts time from zero, as a new start of the player does.
        public static void Reset()
        {
            foreach (var r in roots.ToList()) r.DestroyNow();
            roots.Clear(); behaviours.Clear(); timers.Clear(); Drawn.Clear();
            loading = null; loadingScene = null; CurrentScene = "";
            Time.time = 0f; Time.frameCount = 0;
            Random.seed = 0;
            Input.Reset();
            AudioSource.Played.Clear();
            Physics.Reset();
        }

        internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) => roots.Remove(g);
        internal static void Register(MonoBehaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }

        /// Loads a scene at once: the objects of the last scene go (but those kept on load), the
        /// host builds the new one.
        public static void LoadScene(string name)
        {
            foreach (var r in roots.ToList()) if (!r.keepOnLoad) r.DestroyNow();
            CurrentScene = name;
            SceneLoader?.Invoke(name);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            loading = new AsyncOperation();
            loadingScene = name;
            return loading;
        }

        /// Runs the frames of that much game time, calling afterFrame after each.
        public static void Run(float seconds, Action afterFrame = null)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) { Frame(); afterFrame?.Invoke(); }
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Time.frameCount++;
            behaviours.RemoveAll(b => b.destroyed);
            foreach (var b in behaviours.ToList())
                if (Live(b) && !b.started) { b.started = true; b.Call("Main"); if (Live(b)) b.Call("Start"); }
            Physics.Step();
            foreach (var b in behaviours.ToList()) if (Live(b) && b.started) b.Call("Update");
            RunTimers();
            foreach (var b in behaviours.ToList())
            {
                if (!b.gameObject.activeInHierarchy || b.destroyed) { b.routines.Clear(); continue; }
                foreach (var r in b.routines.ToList())
                {
                    if (!b.routines.Contains(r) || !r.Ready()) continue;
                    r.Step();
                    if (r.done) b.routines.Remove(r);
                }
            }
            foreach (var b in behaviours.ToList()) if (Live(b) && b.started) b.Call("LateUpdate");
            if (loading != null)
            {
                // Progress rises by 0.1 a frame, so the scene loads and isDone turns true about
                // ten frames after the request; in Unity, progress follows the real load.
                loading.progress = Math.Min(1f, loading.progress + 0.1f);
                if (loading.progress >= 1f) { var op = loading; var scene = loadingScene; loading = null; LoadScene(scene); op.isDone = true; }
            }
            Drawn.Clear();
            foreach (var b in behaviours.ToList()) if (Live(b) && b.started) b.Call("OnGUI");
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.isEnabled && b.gameObject.activeInHierarchy;

        class Timer { public float time; public MonoBehaviour owner; public Action action; public string name; }

        internal static void Schedule(float time, MonoBehaviour owner, Action action, string name = null) =>
            timers.Add(new Timer { time = time, owner = owner, action = action, name = name });
        internal static void Unschedule(MonoBehaviour owner, string name) =>
            timers.RemoveAll(t => t.owner == (object)owner && (name == null || t.name == name));

        static void RunTimers()
        {
            while (true)
            {
                var due = timers.Where(t => t.time <= Time.time + 1e-4f).OrderBy(t => t.time).FirstOrDefault();
                if (due == null) return;
                timers.Remove(due);
                if (due.owner is null || !due.owner.destroyed) due.action();
            }
        }

        /// A running coroutine: a stack of nested IEnumerators and what the top one waits for.
        internal class Routine
        {
            readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            object waitFor;
            float until;
            public bool done;
            public readonly Coroutine handle = new Coroutine();

            public Routine(IEnumerator e) { if (e != null) stack.Push(e); else done = handle.done = true; }

            public bool Ready()
            {
                switch (waitFor)
                {
                    case WaitForSeconds _: return Time.time + 1e-4f >= until;
                    case Coroutine c: return c.done;
                    case AsyncOperation a: return a.isDone;
                    case WWW w: return w.isDone;
                    // Anything else, null included, resumes on the next frame's pass; Unity
                    // resumes WaitForEndOfFrame at the end of the same frame.
                    default: return true;
                }
            }

            public void Step()
            {
                waitFor = null;
                while (stack.Count > 0)
                {
                    var top = stack.Peek();
                    bool more;
                    try { more = top.MoveNext(); }
                    catch (Exception e) { Debug.LogException(e); stack.Clear(); break; }
                    if (!more) { stack.Pop(); continue; }
                    var cur = top.Current;
                    if (cur is IEnumerator nested) { stack.Push(nested); continue; }
                    if (cur is WaitForSeconds w) until = Time.time + w.seconds;
                    waitFor = cur;
                    return;
                }
                done = handle.done = true;
            }
        }
    }

    public sealed class Coroutine { internal bool done; }
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Set to Engine.FrameTime at each frame, so every frame lasts the same simulated time,
        /// unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static int frameCount { get; internal set; }
    }
}
