// Stand-in for the Unity engine (headless): plain 2D physics (bodies without gravity, circle/polygon overlaps, contact messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            float k = (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass;
            var v = velocity;
            v.x += force.x * k;
            v.y += force.y * k;
            velocity = v;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            // Torque is divided by the mass here, while Unity divides it by the body's rotational
            // inertia.
            angularVelocity += torque * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass;
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse,
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                        return rb;
                return null;
            }
        }

        internal virtual Vector2[] WorldPoints() => Array.Empty<Vector2>();

        public Bounds bounds
        {
            get
            {
                var pts = WorldPoints();
                float minX = pts.Min(p => p.x), maxX = pts.Max(p => p.x), minY = pts.Min(p => p.y), maxY = pts.Max(p => p.y);
                var z = transform.position.z;
                return new Bounds { center = Transform.V((minX + maxX) / 2, (minY + maxY) / 2, z), size = Transform.V(maxX - minX, maxY - minY, 0) };
            }
        }

        internal static Vector2 P(float x, float y)
        {
            Vector2 v = default;
            v.x = x;
            v.y = y;
            return v;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2[] WorldPoints()
        {
            var c = transform.position;
            float r = WorldRadius;
            return new[] { P(c.x - r, c.y - r), P(c.x + r, c.y + r) };
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { P(-0.5f, -0.5f), P(0.5f, -0.5f), P(0.5f, 0.5f), P(-0.5f, 0.5f) };

        internal override Vector2[] WorldPoints() =>
            points.Select(p =>
            {
                var w = transform.TransformPoint(Transform.V(p.x, p.y, 0));
                return P(w.x, w.y);
            }).ToArray();
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
    }

    public class Physics2D
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void Clear() => touching.Clear();

        static List<Collider2D> Colliders() =>
            Engine.components.OfType<Collider2D>().Where(c => !c.destroyed && c.on && c.go.activeInHierarchy).ToList();

        /// <summary>
        /// Overlapping solid colliders are only reported: they are not pushed apart and their
        /// velocities stay as they were, unlike in Unity. A message is sent only on a pair's first
        /// step of contact, whereas Unity also sends the Stay and Exit messages.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var rb in Engine.components.OfType<Rigidbody2D>().Where(r => !r.destroyed && r.go.activeInHierarchy).ToList())
            {
                var t = rb.transform;
                var p = t.position;
                var v = rb.velocity;
                if (v.x != 0 || v.y != 0)
                    t.position = Transform.V(p.x + v.x * dt, p.y + v.y * dt, p.z);
                t.le = Transform.V(t.le.x, t.le.y, t.le.z + rb.angularVelocity * dt);
            }
            var all = Colliders();
            var bodies = all.Select(c => c.attachedRigidbody).ToList();
            var shapes = all.Select(c => c.WorldPoints()).ToList();
            var boxes = shapes.Select(p => (p.Min(v => v.x), p.Max(v => v.x), p.Min(v => v.y), p.Max(v => v.y))).ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (bodies[i] is null && bodies[j] is null || ReferenceEquals(bodies[i], bodies[j])
                        || a.Item1 > b.Item2 || b.Item1 > a.Item2 || a.Item3 > b.Item4 || b.Item3 > a.Item4
                        || !Overlap(all[i], shapes[i], all[j], shapes[j]))
                        continue;
                    var key = (Math.Min(all[i].GetInstanceID(), all[j].GetInstanceID()), Math.Max(all[i].GetInstanceID(), all[j].GetInstanceID()));
                    now.Add(key);
                    if (!touching.Contains(key))
                        entered.Add((all[i], all[j]));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (!a.go.activeInHierarchy || !b.go.activeInHierarchy)
                    continue;
                bool trigger = a.isTrigger || b.isTrigger;
                Notify(a, b, trigger);
                Notify(b, a, trigger);
            }
        }

        // Contact messages reach the collider's object and its body's object, disabled scripts included, as in the engine.
        static void Notify(Collider2D self, Collider2D other, bool trigger)
        {
            var rb = self.attachedRigidbody;
            var otherBody = other.attachedRigidbody;
            object arg = trigger ? other : (object)new Collision2D { gameObject = otherBody is null ? other.go : otherBody.go };
            string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            foreach (var g in new[] { self.go, rb is null ? self.go : rb.go }.Distinct())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken)
                        Engine.Send(mb, message, arg);
        }

        static bool Overlap(Collider2D a, Vector2[] pa, Collider2D b, Vector2[] pb)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector3 p = ca.transform.position, q = cb.transform.position;
                float r = ca.WorldRadius + cb.WorldRadius, dx = p.x - q.x, dy = p.y - q.y;
                return dx * dx + dy * dy < r * r;
            }
            if (a is CircleCollider2D c1)
                return CirclePolygon(c1, pb);
            if (b is CircleCollider2D c2)
                return CirclePolygon(c2, pa);
            return pa.Any(p => Inside(p, pb)) || pb.Any(p => Inside(p, pa)) || Edges(pa).Any(e => Edges(pb).Any(f => Cross(e.Item1, e.Item2, f.Item1, f.Item2)));
        }

        static bool CirclePolygon(CircleCollider2D c, Vector2[] poly)
        {
            var p = c.transform.position;
            var center = Collider2D.P(p.x, p.y);
            float r = c.WorldRadius;
            return Inside(center, poly) || Edges(poly).Any(e => Distance(center, e.Item1, e.Item2) < r);
        }

        static IEnumerable<(Vector2, Vector2)> Edges(Vector2[] poly)
        {
            for (int i = 0; i < poly.Length; i++)
                yield return (poly[i], poly[(i + 1) % poly.Length]);
        }

        static bool Inside(Vector2 p, Vector2[] poly)
        {
            bool inside = false;
            foreach (var (a, b) in Edges(poly))
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            return inside;
        }

        static float Side(Vector2 a, Vector2 b, Vector2 p) => (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);

        static bool Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d) =>
            Side(a, b, c) * Side(a, b, d) < 0 && Side(c, d, a) * Side(c, d, b) < 0;

        static float Distance(Vector2 p, Vector2 a, Vector2 b)
        {
            float dx = b.x - a.x, dy = b.y - a.y, len = dx * dx + dy * dy;
            float t = len == 0 ? 0 : Math.Clamp(((p.x - a.x) * dx + (p.y - a.y) * dy) / len, 0, 1);
            float x = a.x + t * dx - p.x, y = a.y + t * dy - p.y;
            return (float)Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Each hit is an empty value with no collider, point or distance, and hits come in
        /// collider order. Unity fills these in and sorts the hits by distance.
        /// </summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.go.layer)) == 0)
                    continue;
                bool hit = c is CircleCollider2D circle
                    ? Distance(Collider2D.P(circle.transform.position.x, circle.transform.position.y), start, end) <= circle.WorldRadius
                    : Inside(start, c.WorldPoints()) || Edges(c.WorldPoints()).Any(e => Cross(start, end, e.Item1, e.Item2));
                if (hit)
                    hits.Add(new RaycastHit2D());
            }
            return hits.ToArray();
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };

        /// <summary>
        /// Only Unity's built-in layer names are known, so a layer named in the project's settings
        /// gives -1 here and is left out of GetMask.
        /// </summary>
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var layer) ? layer : -1;

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
                if (NameToLayer(name) >= 0)
                    mask |= 1 << NameToLayer(name);
            return mask;
        }
    }
}
