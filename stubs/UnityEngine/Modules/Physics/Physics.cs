// Part of the Unity engine stand-in: 3D physics as plain geometric tests over enabled colliders on active objects.
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>Distance along the ray at which a sphere of the given radius first touches this collider; -1 if never or if it starts inside.</summary>
        internal abstract float SweepSphere(Vector3 origin, Vector3 dir, float radius);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override float SweepSphere(Vector3 origin, Vector3 dir, float r)
        {
            Vector3 s = transform.lossyScale;
            float reach = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))) + r;
            Vector3 m = origin - transform.TransformPoint(center);
            float b = Vector3.Dot(m, dir), c = m.sqrMagnitude - reach * reach;
            float disc = b * b - c;
            return c <= 0 || disc < 0 || b > 0 ? -1f : -b - Mathf.Sqrt(disc);
        }
    }

    /// <summary>Tested as its world-aligned bounds grown by the sphere's radius.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override float SweepSphere(Vector3 origin, Vector3 dir, float r)
        {
            Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
                Vector3 w = transform.TransformPoint(corner);
                min = Vector3.Min(min, w);
                max = Vector3.Max(max, w);
            }
            float enter = float.MinValue, exit = float.MaxValue;
            for (int k = 0; k < 3; k++)
            {
                float lo = min[k] - r, hi = max[k] + r;
                if (Mathf.Abs(dir[k]) < 1e-9f)
                {
                    if (origin[k] < lo || origin[k] > hi)
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (lo - origin[k]) / dir[k], t2 = (hi - origin[k]) / dir[k];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            return enter > 0 && enter <= exit ? enter : -1f;
        }
    }

    /// <summary>
    /// A hit here carries only the collider and the distance along the cast, while Unity's
    /// RaycastHit also reports the contact point and normal.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>The nearest collider the moving sphere meets within maxDistance; colliders it starts inside are skipped, as in Unity.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t = c.SweepSphere(origin, dir, radius);
                if (t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = t };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
