// Stand-in for Unity's Transform: the hierarchy (parent, children, Find) and positions, rotations
// and scales, local and world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform(GameObject go) { Attach(go); }
        GameObject owner => gameObject;

        public Transform parent { get => parentField; set => SetParent(value); }
        public Transform root => parentField == null ? this : parentField.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentField) return;
            Vector3 pos = position; Quaternion rot = rotation;
            bool was = owner.activeInHierarchy;
            parentField?.children.Remove(this);
            if (parentField == null) Engine.RemoveRoot(owner);
            parentField = p;
            if (p == null) { if (!owner.destroyed) Engine.AddRoot(owner); }
            else p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (!was && owner.activeInHierarchy) Walk(g => g.Activate());
            else if (was && !owner.activeInHierarchy) Walk(g => g.components.ToList().ForEach(c => (c as Behaviour)?.Disable()));
        }

        /// Finds a child by name, or by a path of names separated by '/'.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.owner.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        internal void Walk(Action<GameObject> action)
        {
            action(owner);
            foreach (var c in children.ToList()) c.Walk(action);
        }
        internal string Path() => parentField == null ? owner.name : parentField.Path() + "/" + owner.name;

        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
            set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentField == null ? localRotation : parentField.rotation * localRotation;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        /// <summary>
        /// This multiplies the local scales up the chain axis by axis, taking no account of
        /// rotation. Unity's lossyScale also reflects a rotated child under a non-uniformly scaled
        /// parent, so the two can differ there, and TransformPoint here inherits that difference.
        /// </summary>
        public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }
        public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }
}
