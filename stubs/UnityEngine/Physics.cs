// A stand-in for the Unity engine, not Unity's code: colliders and ray and sphere casts against
// enabled box and sphere colliders (boxes axis-aligned about the position, scaled). A MeshCollider
// is never hit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Where a ray, widened by radius, first meets the collider; a ray that starts inside misses.
        internal virtual bool Hit(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit)
        {
            hit = default;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Hit(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit)
        {
            hit = default;
            var middle = transform.position + Vector3.Scale(center, transform.localScale);
            var half = Vector3.Scale(size, transform.localScale) / 2;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            var normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float extent = Math.Abs(half[i]) + radius, low = middle[i] - extent, high = middle[i] + extent;
                if (Math.Abs(direction[i]) < 1e-9f)
                {
                    if (origin[i] < low || origin[i] > high) return false;
                    continue;
                }
                float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                if (Math.Min(t1, t2) > enter)
                {
                    enter = Math.Min(t1, t2);
                    normal = Vector3.zero;
                    normal[i] = -Math.Sign(direction[i]);
                }
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            if (enter > exit || enter < 0) return false;
            var point = origin + direction * enter;
            for (int i = 0; i < 3; i++) point[i] = Math.Clamp(point[i], middle[i] - Math.Abs(half[i]), middle[i] + Math.Abs(half[i]));
            hit = new RaycastHit { point = point, normal = normal, distance = enter, collider = this };
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Hit(Vector3 origin, Vector3 direction, float castRadius, out RaycastHit hit)
        {
            hit = default;
            var s = transform.localScale;
            var middle = transform.position + Vector3.Scale(center, s);
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            var offset = origin - middle;
            float b = Vector3.Dot(offset, direction), c = Vector3.Dot(offset, offset) - (r + castRadius) * (r + castRadius);
            float t = b * b - c < 0 ? -1 : -b - (float)Math.Sqrt(b * b - c);
            if (t < 0) return false;
            var normal = (origin + direction * t - middle).normalized;
            hit = new RaycastHit { point = middle + normal * r, normal = normal, distance = t, collider = this };
            return true;
        }
    }

    public class MeshCollider : Collider { }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>
        /// Unity's RaycastAll gives its hits in no set order; this stub sorts them.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) =>
            Cast(origin, direction, 0, maxDistance);

        /// <summary>
        /// A collider the sphere already overlaps at the origin is missed here; Unity's
        /// SphereCastAll returns it with distance zero.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction) =>
            Cast(origin, direction, radius, Mathf.Infinity);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
        {
            var hits = Cast(origin, direction, radius, Mathf.Infinity);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        // Every hit, nearest first.
        static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is Collider col && col.enabled && col.Hit(origin, direction.normalized, radius, out var hit) && hit.distance <= maxDistance)
                            hits.Add(hit);
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
