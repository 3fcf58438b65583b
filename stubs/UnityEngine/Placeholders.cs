// Stand-in for what Unity's scene deserialiser does to a component's inspector fields: an unset
// engine or NGUI object gets a blank placeholder (a child object named after the field for scene
// objects, a blank asset for art), arrays and lists come empty, strings empty. Instantiate copies
// these serialized fields, pointing references inside the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Serialized(Type type)
        {
            if (cache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t.Assembly == type.Assembly && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
            return cache[type] = list.ToArray();
        }

        static bool SceneType(Type t) => t.Namespace == "UnityEngine" || t.IsDefined(typeof(StandIn), true);

        internal static void Fill(Component c)
        {
            if (c.GetType().Namespace == "UnityEngine" || c.GetType().IsDefined(typeof(StandIn), true)) return;
            foreach (var f in Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = "";
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                else if (t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t) && SceneType(t) && !t.IsAbstract)
                {
                    var child = new GameObject(f.Name);
                    child.transform.SetParent(c.transform, false);
                    value = t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t);
                }
                else if (typeof(Object).IsAssignableFrom(t) && SceneType(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var asset = (Object)Activator.CreateInstance(t);
                    asset.name = f.Name;
                    value = asset;
                }
                if (value != null) f.SetValue(c, value);
            }
        }

        internal static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            object Remap(object v) => v is EventDelegate d ? d.Remapped(map) : v != null && map.TryGetValue(v, out var m) ? m : v;
            foreach (var f in Serialized(src.GetType()))
            {
                var v = f.GetValue(src);
                if (v is Array a)
                {
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i)), i);
                    v = copy;
                }
                else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) copy.Add(Remap(e));
                    v = copy;
                }
                else v = Remap(v);
                f.SetValue(dst, v);
            }
        }
    }
}
