// Part of the Unity engine stand-in: 2D physics as plain geometric tests over enabled colliders on active objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CapsuleDirection2D
    {
        Vertical = 0,
        Horizontal = 1
    }

    /// <summary>A collider's world shape is a convex core (point, segment or polygon) grown by a radius.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal abstract Vector2[] Core(out float radius);

        internal Vector2 World(float x, float y)
        {
            return transform.TransformPoint(new Vector3(offset.x + x, offset.y + y, 0f));
        }

        internal float Scale()
        {
            Vector3 s = transform.lossyScale;
            return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2[] Core(out float r)
        {
            r = radius * Scale();
            return new[] { World(0f, 0f) };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2[] Core(out float r)
        {
            r = 0f;
            float x = size.x / 2, y = size.y / 2;
            return new[] { World(-x, -y), World(x, -y), World(x, y), World(-x, y) };
        }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public CapsuleDirection2D direction { get; set; }

        internal override Vector2[] Core(out float r)
        {
            bool vertical = direction == CapsuleDirection2D.Vertical;
            float along = (vertical ? size.y : size.x) / 2, across = (vertical ? size.x : size.y) / 2;
            float a = Mathf.Max(0f, along - across);
            r = Mathf.Min(along, across) * Scale();
            return vertical ? new[] { World(0f, a), World(0f, -a) } : new[] { World(a, 0f), World(-a, 0f) };
        }
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// A hit here carries only the collider and the distance travelled, while Unity's
        /// RaycastHit2D also reports point, normal, fraction and centroid.
        /// </summary>
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        static Physics2D()
        {
            EngineLoop.Resetting += () => touching.Clear();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return CircleCastAll(origin, 0f, direction, distance, layerMask).FirstOrDefault();
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return CircleCastAll(origin, radius, direction, distance, layerMask).FirstOrDefault();
        }

        /// <summary>Every collider the circle touches on its way, nearest first; a zero direction tests the start only.</summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            float length = dir == Vector2.zero ? 0f : Mathf.Min(distance, 1e6f);
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float r;
                Vector2[] core = c.Core(out r);
                if (Distance(new[] { origin, origin + dir * length }, core) > radius + r)
                {
                    continue;
                }
                // Shortest travel that reaches the collider (the distance only grows with the path).
                float lo = 0f, hi = Distance(new[] { origin }, core) <= radius + r ? 0f : length;
                for (int i = 0; i < 64 && hi - lo > 1e-5f; i++)
                {
                    float mid = (lo + hi) / 2;
                    if (Distance(new[] { origin, origin + dir * mid }, core) <= radius + r)
                    {
                        hi = mid;
                    }
                    else
                    {
                        lo = mid;
                    }
                }
                hits.Add(new RaycastHit2D { collider = c, distance = hi });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>
        /// One physics step: raises OnTriggerEnter2D / OnTriggerStay2D / OnTriggerExit2D on both objects of
        /// each pair of touching colliders of which at least one is a trigger.
        /// </summary>
        public static bool Simulate(float step)
        {
            // The step length is ignored and nothing moves. Only trigger messages are raised,
            // never OnCollisionEnter2D, OnCollisionStay2D or OnCollisionExit2D. Neither collider
            // needs a Rigidbody2D. Unity's Simulate instead advances bodies by the step and sends
            // trigger messages only when a Rigidbody2D is attached to one side of the pair.
            var live = Live().ToArray();
            var cores = new Vector2[live.Length][];
            var radii = new float[live.Length];
            for (int i = 0; i < live.Length; i++)
            {
                cores[i] = live[i].Core(out radii[i]);
            }
            var now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject
                        && Distance(cores[i], cores[j]) <= radii[i] + radii[j])
                    {
                        bool inOrder = live[i].GetInstanceID() < live[j].GetInstanceID();
                        now.Add(inOrder ? Tuple.Create(live[i], live[j]) : Tuple.Create(live[j], live[i]));
                    }
                }
            }
            foreach (var p in now)
            {
                Send(p, touching.Remove(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (var p in touching)
            {
                Send(p, "OnTriggerExit2D");
            }
            touching = now;
            return true;
        }

        private static void Send(Tuple<Collider2D, Collider2D> pair, string message)
        {
            if (pair.Item1.gameObject != null && pair.Item2.gameObject != null)
            {
                pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
                pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static IEnumerable<Collider2D> Live()
        {
            return Object.FindObjectsOfType<Collider2D>();
        }

        // Distance between two convex point sets (1 point, a segment, or a polygon in order); 0 when they overlap.
        internal static float Distance(Vector2[] a, Vector2[] b)
        {
            if (Inside(b[0], a) || Inside(a[0], b))
            {
                return 0f;
            }
            float best = float.MaxValue;
            for (int i = 0; i < a.Length; i++)
            {
                for (int j = 0; j < b.Length; j++)
                {
                    best = Mathf.Min(best, SegmentDistance(a[i], a[(i + 1) % a.Length], b[j], b[(j + 1) % b.Length]));
                }
            }
            return best;
        }

        private static bool Inside(Vector2 p, Vector2[] poly)
        {
            if (poly.Length < 3)
            {
                return false;
            }
            bool pos = false, neg = false;
            for (int i = 0; i < poly.Length; i++)
            {
                float c = Cross(poly[(i + 1) % poly.Length] - poly[i], p - poly[i]);
                pos |= c > 0;
                neg |= c < 0;
            }
            return !(pos && neg);
        }

        private static float SegmentDistance(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Cross(b - a, c - a), d2 = Cross(b - a, d - a), d3 = Cross(d - c, a - c), d4 = Cross(d - c, b - c);
            if ((d1 > 0 && d2 < 0 || d1 < 0 && d2 > 0) && (d3 > 0 && d4 < 0 || d3 < 0 && d4 > 0))
            {
                return 0f;
            }
            return Mathf.Min(Mathf.Min(PointDistance(a, c, d), PointDistance(b, c, d)), Mathf.Min(PointDistance(c, a, b), PointDistance(d, a, b)));
        }

        private static float PointDistance(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float len = Vector2.Dot(ab, ab);
            float t = len > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / len) : 0f;
            return Vector2.Distance(p, a + ab * t);
        }

        private static float Cross(Vector2 u, Vector2 v)
        {
            return u.x * v.y - u.y * v.x;
        }
    }
}
