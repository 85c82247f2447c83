// Stand-in for the Unity engine's colliders and 2D ray casts: boxes in world space (rotation ignored), hit by a ray or a point.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale))); } }
        static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f)); }
        }
    }

    public struct Ray2D
    {
        Vector2 _direction;
        public Vector2 origin;
        public Vector2 direction { get { return _direction; } set { _direction = value.normalized; } }
        public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; _direction = direction.normalized; }
        public Vector2 GetPoint(float distance) { return origin + _direction * distance; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>The nearest enabled 2D collider on an active object that the ray meets (a zero direction tests the origin point).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            // Unlike Unity, which gives each 2D hit the normal of the surface struck, these hits
            // never set normal, so it stays Vector2.zero.
            return Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                .Select(c => (c, t: Enter(c.bounds, origin, d)))
                .Where(x => x.t >= 0 && x.t <= distance)
                .OrderBy(x => x.t)
                .Select(x => new RaycastHit2D { collider = x.c, point = origin + d * x.t, distance = x.t, fraction = float.IsInfinity(distance) ? 0 : x.t / distance })
                .ToArray();
        }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point));
        }

        // Distance along the ray at which it enters the box (0 when it starts inside), -1 if it misses.
        static float Enter(Bounds b, Vector2 o, Vector2 d)
        {
            float tMin = 0f, tMax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float lo = b.min[i], hi = b.max[i], oi = o[i], di = d[i];
                if (di == 0) { if (oi < lo || oi > hi) return -1; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tMin = Mathf.Max(tMin, t1); tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return -1;
            }
            return tMin;
        }
    }
}
