// Stand-in for Unity's physics: axis-aligned boxes. Each frame, bodies (a Rigidbody or a
// CharacterController) move by their velocity and every new overlap of a body with another collider
// sends OnTriggerEnter (when either is a trigger) or OnCollisionEnter to both objects; an ended one
// sends OnTriggerExit. Raycasts hit the boxes. No forces beyond velocity and gravity. An ignored pair
// is forgotten once either collider is deactivated, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale)));
        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// Moves without passing below the ground (y = 0); standing on it is a collision below.
    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f;
        public Vector3 center = Vector3.zero;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public override Bounds bounds => new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2));

        public CollisionFlags Move(Vector3 motion)
        {
            var p = transform.position + motion;
            var flags = CollisionFlags.None;
            if (p.y <= 0f) { p.y = 0f; flags |= CollisionFlags.Below; }
            transform.position = p;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            velocity = motion / Time.deltaTime;
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.deltaTime; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        static List<Collider> Live() => Engine.AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();

        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        internal static void Step()
        {
            var all = Live();
            ignored.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2));
            foreach (var body in all.Select(c => c.attachedRigidbody).Where(r => r != null && !r.isKinematic).Distinct())
            {
                if (body.useGravity) body.velocity += gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in all.Where(c => c is CharacterController || c.attachedRigidbody != null))
                foreach (var b in all)
                {
                    if (a == b || a.gameObject == b.gameObject || ignored.Contains((a, b)) || now.Contains((b, a))) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToList())
            {
                if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                else { Send(a, "OnCollisionEnter", new Collision { collider = b }); Send(b, "OnCollisionEnter", new Collision { collider = a }); }
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList())
                if (a && b && (a.isTrigger || b.isTrigger)) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
            touching = now;
        }

        static void Send(Collider to, string message, object arg)
        {
            // Only enabled MonoBehaviours get trigger and collision messages here, unlike Unity,
            // which also sends them to disabled ones.
            if (to && to.gameObject.activeInHierarchy)
                foreach (var c in to.gameObject.GetComponents<MonoBehaviour>()) if (c.isEnabled) c.Call(message, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            float best = float.MaxValue;
            var dir = direction.normalized;
            // Triggers are never hit here, unlike Unity, whose raycasts hit triggers by default; a
            // ray starting inside a box also hits it at distance 0, where Unity skips that
            // collider.
            foreach (var c in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && !c.isTrigger))
            {
                var b = c.bounds;
                float tmin = 0, tmax = maxDistance;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-6f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
                    float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
                    tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
                    miss = tmin > tmax;
                }
                if (!miss && tmin < best) { best = tmin; hit = new RaycastHit { point = origin + dir * tmin, distance = tmin, collider = c }; }
            }
            return best < float.MaxValue;
        }
        /// <summary>
        /// Tests every layer, unlike Unity, whose overload without a mask leaves out the Ignore
        /// Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast(origin, direction, out hit, maxDistance, ~0);
    }
}
