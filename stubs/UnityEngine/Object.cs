// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour and
// MonoBehaviour with Unity's lifecycle, run by the frame loop in Engine.cs. Called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; } = "";

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives only the name, unlike Unity, which appends the type in brackets, as in "Player
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0f) { Engine.Schedule(Time.time + t, null, () => Destroy(obj, 0f)); return; }
            // With no delay the object is torn down at once, so it reads as null on the very next
            // line, unlike Unity, which only destroys it after the current Update loop.
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            var t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
        public static Object Instantiate(Object original)
        {
            // Returns the first component of the same type on the copy, so with two components of
            // one type it can give the wrong one, unlike Unity, which returns the copy of the
            // component passed in.
            if (original is Component c) return ((GameObject)Instantiate(c.gameObject)).GetComponent(c.GetType());
            if (original is GameObject go) return go.Clone(null);
            var asset = (Object)original.MemberwiseClone();
            asset.destroyed = false;
            return asset;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, isAsset;
        bool active = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform(this);
            this.components.Add(transform);
            Engine.AddRoot(this);
            foreach (var t in components) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Any string compares plainly here, unlike Unity, which reports an error for a tag not
        /// defined in its tag list.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            if (!value) { active = false; if (was) transform.Walk(g => g.components.ToList().ForEach(c => (c as Behaviour)?.Disable())); return; }
            active = true;
            if (activeInHierarchy && !was) transform.Walk(g => g.Activate());
        }

        /// Wakes the components of an object that has just become active in the hierarchy.
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.awoken) mb.Wake();
                if (c is Behaviour b && b.enabled && activeInHierarchy) b.Enable();
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Placeholders.Fill(c);
            if (c is MonoBehaviour mb && activeInHierarchy) { mb.Wake(); if (mb.enabled && activeInHierarchy && !mb.destroyed) mb.Enable(); }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (!components.Remove(c)) return;
            if (activeInHierarchy) (c as Behaviour)?.Disable();
            if (c is MonoBehaviour mb && mb.awoken) mb.Call("OnDestroy");
            c.destroyed = true;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            transform.Walk(g => { if (includeInactive || g.activeInHierarchy) found.AddRange(g.components.OfType<T>()); });
            return found.ToArray();
        }

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored, so no error follows when no component has the
            // method, unlike Unity, which logs one for RequireReceiver.
            foreach (var c in components.ToList()) c.Call(method, value);
        }
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);

        public static GameObject Find(string name) =>
            Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || name.Contains('/') && g.transform.Path().EndsWith(name)));

        internal void DestroyNow()
        {
            if (destroyed) return;
            bool was = activeInHierarchy;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (var c in components.ToList())
            {
                if (c is Behaviour b && was) b.Disable();
                if (c is MonoBehaviour mb && mb.awoken) mb.Call("OnDestroy");
                c.destroyed = true;
            }
            destroyed = true;
            transform.SetParent(null);
            Engine.RemoveRoot(this);
        }

        /// Instantiate: copies the hierarchy and its components' serialized fields, references inside
        /// the copied hierarchy pointing at the copies, as Unity does.
        internal GameObject Clone(Transform parent)
        {
            var map = new Dictionary<object, object>();
            var copy = CloneTree(map, parent);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) Placeholders.CopyFields(src, (Component)pair.Value, map);
            if (copy.activeInHierarchy) copy.transform.Walk(g => g.Activate());
            return copy;
        }

        GameObject CloneTree(Dictionary<object, object> map, Transform parent)
        {
            // The copy keeps the source's name, unlike Unity, which appends "(Clone)" to the name
            // of an instantiated root.
            var g = new GameObject(name) { tag = tag, layer = layer, active = active };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.SetParent(parent, false);
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            foreach (var c in components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(g);
                if (c is Behaviour b) ((Behaviour)nc).enabledField = b.enabled;
                g.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(map, g.transform);
            return g;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        GameObject owner;
        internal void Attach(GameObject go) { owner = go; name = go.name; }
        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string t) => owner.tag == t;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public Component GetComponent(string type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.SendMessage(method, value, options);

        /// Calls a method by name whatever its access, as Unity calls messages. Returns its result.
        internal object Call(string method, object arg = null)
        {
            for (var t = GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method) continue;
                    var ps = m.GetParameters();
                    if (ps.Length > 1 || ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) continue;
                    var args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
                    try { return m.Invoke(this, args); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
                }
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true, isEnabled;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (gameObject == null || !gameObject.activeInHierarchy) return;
                if (value) Enable(); else Disable();
            }
        }
        internal virtual void Enable() { isEnabled = true; }
        internal virtual void Disable() { isEnabled = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();

        internal void Wake() { awoken = true; Call("Awake"); }
        internal override void Enable()
        {
            if (isEnabled || destroyed) return;
            base.Enable();
            Engine.Register(this);
            Call("OnEnable");
        }
        internal override void Disable()
        {
            if (!isEnabled) return;
            base.Disable();
            if (!gameObject.activeInHierarchy || destroyed) routines.Clear();
            Call("OnDisable");
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string method, float time) => Engine.Schedule(Time.time + time, this, () => Call(method), method);
        public void InvokeRepeating(string method, float time, float repeatRate)
        {
            Engine.Schedule(Time.time + time, this, () => { Call(method); InvokeRepeating(method, repeatRate, repeatRate); }, method);
        }
        public void CancelInvoke() => Engine.Unschedule(this, null);
        public void CancelInvoke(string method) => Engine.Unschedule(this, method);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine(routine);
            routines.Add(r);
            r.Step();
            if (r.done) routines.Remove(r);
            return r.handle;
        }
        public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)Call(method));
        public void StopAllCoroutines() => routines.Clear();
    }
}
