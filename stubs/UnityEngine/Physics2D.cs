// Stand-in for the Unity engine's 2D physics (not Unity itself): circle and box colliders without
// rotation, dynamic bodies with gravity, push-out and reflection, collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Only this object and its direct parent are searched; Unity takes the body from any
        /// ancestor.
        /// </summary>
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>() ?? transform.parent?.GetComponent<Rigidbody2D>();
        internal Vector2 center => transform.position;
        internal virtual bool Contains(Vector2 p) => false;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Contains(Vector2 p) => (p - center).magnitude <= radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Contains(Vector2 p) => Math.Abs(p.x - center.x) <= size.x / 2 && Math.Abs(p.y - center.y) <= size.y / 2;
    }

    public class Rigidbody2D : Component
    {
        bool kinematic;
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic
        {
            get => kinematic;
            set { kinematic = value; if (value) velocity = Vector2.zero; }
        }
        /// <summary>Mass 1, one 0.02 s step: velocity += force x 0.02.</summary>
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class LayerMask
    {
        public static List<string> layers = new List<string> { "Default" };
        public static int NameToLayer(string name) => layers.IndexOf(name);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        internal static List<Collider2D> Colliders() =>
            Engine.Objects.SelectMany(g => g.parts.OfType<Collider2D>()).Where(c => c.on).ToList();

        static bool Live(Collider2D c) => c && c.on && c.go.activeInHierarchy;
        static bool Dynamic(Collider2D c) { Rigidbody2D rb = c.attachedRigidbody; return rb != null && !rb.isKinematic; }

        /// <summary>Overlap of two colliders: n points from b towards a, depth is how far they overlap.</summary>
        static bool Touch(Collider2D a, Collider2D b, out Vector2 n, out float depth)
        {
            n = new Vector2(0, 1);
            depth = 0;
            if (ignored.Contains((a.go.layer, b.go.layer))) return false;
            Vector2 d = a.center - b.center;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                float dist = d.magnitude;
                depth = ca.radius + cb.radius - dist;
                if (dist > 0) n = d / dist;
            }
            else if (a is BoxCollider2D && b is CircleCollider2D)
            {
                bool hit = Touch(b, a, out n, out depth);
                n = -n;
                return hit;
            }
            else if (a is CircleCollider2D c && b is BoxCollider2D box)
            {
                float hx = box.size.x / 2, hy = box.size.y / 2;
                var out_ = new Vector2(d.x - Math.Clamp(d.x, -hx, hx), d.y - Math.Clamp(d.y, -hy, hy));
                float dist = out_.magnitude;
                if (dist > 0) { n = out_ / dist; depth = c.radius - dist; }
                else if (hx - Math.Abs(d.x) < hy - Math.Abs(d.y)) { n = new Vector2(Math.Sign(d.x), 0); depth = hx - Math.Abs(d.x) + c.radius; }
                else { n = new Vector2(0, Math.Sign(d.y)); depth = hy - Math.Abs(d.y) + c.radius; }
            }
            else if (a is BoxCollider2D ba && b is BoxCollider2D bb)
                depth = Math.Min((ba.size.x + bb.size.x) / 2 - Math.Abs(d.x), (ba.size.y + bb.size.y) / 2 - Math.Abs(d.y));
            return depth > 0;
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);

        static void Send(Collider2D a, Collider2D b, string message)
        {
            object argA = message.StartsWith("OnCollision") ? new Collision2D { collider = b } : b;
            object argB = message.StartsWith("OnCollision") ? new Collision2D { collider = a } : a;
            Engine.Send(a.go, message, argA);
            Engine.Send(b.go, message, argB);
        }

        /// <summary>One physics step: dynamic bodies move in sub-steps of at most 0.1 units; then trigger messages.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider2D> all = Colliders();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var inside = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D rb in Engine.Objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null && !r.isKinematic).ToList())
            {
                Collider2D own = rb.GetComponent<Collider2D>();
                rb.velocity += gravity * (rb.gravityScale * dt);
                int steps = Math.Max(1, (int)Math.Ceiling((rb.velocity * dt).magnitude / 0.1f));
                for (int s = 0; s < steps && !rb.isKinematic && rb.gameObject.activeInHierarchy; s++)
                {
                    rb.transform.position += (Vector3)(rb.velocity * (dt / steps));
                    if (own == null || !Live(own)) continue;
                    foreach (Collider2D other in all)
                    {
                        if (other.go == own.go || !Live(other) || !Live(own) || rb.isKinematic) continue;
                        if (!Touch(own, other, out Vector2 n, out float depth)) continue;
                        var pair = Pair(own, other);
                        if (own.isTrigger || other.isTrigger) { inside.Add(pair); continue; }
                        // Two dynamic bodies pass through each other here; Unity pushes them
                        // apart.
                        if (Dynamic(other)) continue;
                        rb.transform.position += (Vector3)(n * depth);
                        float vn = Vector2.Dot(rb.velocity, n);
                        // The velocity into the surface is mirrored, which is a full bounce.
                        // Unity's default material has no bounciness, so the body would stop
                        // against the surface.
                        if (vn < 0) rb.velocity -= n * (2 * vn);
                        // Only the enter message is sent for collisions; Unity also sends
                        // OnCollisionStay2D and OnCollisionExit2D.
                        if (touching.Add(pair) && !contacts.Contains(pair)) Send(own, other, "OnCollisionEnter2D");
                    }
                }
            }
            // Triggers touched by kinematic or static colliders, one side having a Rigidbody2D.
            foreach (Collider2D t in all.Where(c => c.isTrigger))
                foreach (Collider2D other in all)
                    if (other.go != t.go && Live(t) && Live(other) && !Dynamic(t) && !Dynamic(other)
                        && (t.attachedRigidbody != null || other.attachedRigidbody != null) && Touch(t, other, out _, out _))
                        inside.Add(Pair(t, other));
            contacts = touching;
            foreach (var p in inside)
            {
                if (!triggers.Contains(p)) Send(p.Item1, p.Item2, "OnTriggerEnter2D");
                if (Live(p.Item1) && Live(p.Item2)) Send(p.Item1, p.Item2, "OnTriggerStay2D");
            }
            // A pair that stops overlapping is dropped with no OnTriggerExit2D, unlike Unity.
            triggers = inside;
        }

        /// <summary>Every collider the segment from origin along direction crosses, triggers too.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 dir = direction / direction.magnitude;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders())
            {
                bool hit = false;
                if (c is CircleCollider2D circle)
                {
                    float t = Math.Clamp(Vector2.Dot(c.center - origin, dir), 0, distance);
                    hit = (origin + dir * t - c.center).magnitude <= circle.radius;
                }
                else if (c is BoxCollider2D box)
                {
                    double lo = 0, hi = distance;
                    for (int axis = 0; axis < 2; axis++)
                    {
                        float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                        float min = (axis == 0 ? c.center.x : c.center.y) - (axis == 0 ? box.size.x : box.size.y) / 2;
                        float max = min + (axis == 0 ? box.size.x : box.size.y);
                        if (Math.Abs(d) < 1e-9) { if (o < min || o > max) hi = -1; continue; }
                        double t1 = (min - o) / d, t2 = (max - o) / d;
                        lo = Math.Max(lo, Math.Min(t1, t2));
                        hi = Math.Min(hi, Math.Max(t1, t2));
                    }
                    hit = lo <= hi;
                }
                if (hit) hits.Add(new RaycastHit2D { collider = c });
            }
            return hits.ToArray();
        }
    }
}
