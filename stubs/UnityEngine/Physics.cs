// Plain stand-in of the Unity engine: sphere colliders and axis-aligned boxes (rotation ignored),
// ray and sphere casts, overlaps, penetration and trigger entry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;

        internal abstract Vector3 Closest(Vector3 point);
        internal abstract void Bounds(out Vector3 min, out Vector3 max);
        internal abstract Vector3 SurfaceNormal(Vector3 point);
        internal float Distance(Vector3 point) => (point - Closest(point)).magnitude;
        internal Vector3 worldCenter => transform.position + Vector3.Scale(center, transform.lossyScale);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override Vector3 Closest(Vector3 point)
        {
            Vector3 offset = point - worldCenter;
            return offset.magnitude <= worldRadius ? point : worldCenter + offset.normalized * worldRadius;
        }

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            min = worldCenter - Vector3.one * worldRadius;
            max = worldCenter + Vector3.one * worldRadius;
        }

        internal override Vector3 SurfaceNormal(Vector3 point) => (point - worldCenter).normalized;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        Vector3 half
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2f;
                return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            }
        }

        internal override Vector3 Closest(Vector3 point)
        {
            Vector3 c = worldCenter, h = half;
            return new Vector3(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y), Mathf.Clamp(point.z, c.z - h.z, c.z + h.z));
        }

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            min = worldCenter - half;
            max = worldCenter + half;
        }

        // Outside: away from the nearest point; on or inside: the face whose plane is nearest.
        internal override Vector3 SurfaceNormal(Vector3 point)
        {
            Vector3 outside = point - Closest(point);
            if (outside.sqrMagnitude > 1e-8f) return outside.normalized;
            Vector3 d = point - worldCenter, h = half;
            float gx = h.x - Mathf.Abs(d.x), gy = h.y - Mathf.Abs(d.y), gz = h.z - Mathf.Abs(d.z);
            if (gx <= gy && gx <= gz) return new Vector3(Math.Sign(d.x) >= 0 ? 1 : -1, 0, 0);
            if (gy <= gz) return new Vector3(0, Math.Sign(d.y) >= 0 ? 1 : -1, 0);
            return new Vector3(0, 0, Math.Sign(d.z) >= 0 ? 1 : -1);
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] All(int layerMask) => Engine.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
            .SelectMany(g => g.components.OfType<Collider>()).ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
            => SphereCast(ray.origin, 0f, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            direction = direction.normalized;
            if (direction == Vector3.zero) return false;
            float nearest = float.MaxValue;
            foreach (Collider c in All(layerMask))
            {
                // Colliders that already hold the origin or overlap the sphere at its start are not hit.
                if (c.Distance(origin) <= radius || !Sweep(c, origin, radius, direction, maxDistance, out float t) || t >= nearest) continue;
                nearest = t;
                Vector3 centerAtHit = origin + direction * t;
                hitInfo = new RaycastHit { collider = c, distance = t, point = c.Closest(centerAtHit), normal = c.SurfaceNormal(centerAtHit) };
            }
            return hitInfo.collider != null;
        }

        // The sphere's path is entered at the collider's bounds grown by the radius, then advanced
        // by the remaining gap until it touches.
        static bool Sweep(Collider c, Vector3 origin, float radius, Vector3 direction, float maxDistance, out float t)
        {
            c.Bounds(out Vector3 min, out Vector3 max);
            float enter = 0f, exit = maxDistance;
            for (int axis = 0; axis < 3; axis++)
            {
                float Of(Vector3 v) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
                float o = Of(origin), d = Of(direction), lo = Of(min) - radius, hi = Of(max) + radius;
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) { t = 0f; return false; }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            t = enter;
            for (int step = 0; step < 100 && t <= exit; step++)
            {
                float gap = c.Distance(origin + direction * t) - radius;
                if (gap < 1e-4f) return true;
                t += gap;
            }
            return false;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
            => All(~0).Where(c => c.Distance(position) < radius).ToArray();

        /// <summary>The direction and distance that move collider A (a sphere) out of collider B.</summary>
        public static bool ComputePenetration(Collider colliderA, Vector3 positionA, Quaternion rotationA, Collider colliderB, Vector3 positionB, Quaternion rotationB, out Vector3 direction, out float distance)
        {
            // Only a sphere is accepted as collider A here, the cast throws for any other type,
            // and both rotations are ignored; Unity's call takes other collider types as well and
            // uses the given rotations.
            var sphere = (SphereCollider)colliderA;
            Vector3 center = positionA + (sphere.worldCenter - sphere.transform.position) + (colliderB.transform.position - positionB);
            Vector3 closest = colliderB.Closest(center);
            Vector3 outward = center - closest;
            if (outward.sqrMagnitude > 1e-10f)
            {
                direction = outward.normalized;
                distance = sphere.worldRadius - outward.magnitude;
            }
            else
            {
                // The center is inside: out through the nearest face.
                direction = colliderB.SurfaceNormal(center);
                colliderB.Bounds(out Vector3 min, out Vector3 max);
                float toFace = Vector3.Dot(direction, direction.x + direction.y + direction.z > 0 ? max - center : min - center);
                distance = Mathf.Abs(toFace) + sphere.worldRadius;
            }
            if (distance > 0f) return true;
            direction = Vector3.zero;
            distance = 0f;
            return false;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider s) return b.Distance(s.worldCenter) < s.worldRadius;
            if (b is SphereCollider) return Overlap(b, a);
            a.Bounds(out Vector3 aMin, out Vector3 aMax);
            b.Bounds(out Vector3 bMin, out Vector3 bMax);
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }

        // After each fixed step: a collider that begins to overlap a trigger sends OnTriggerEnter to
        // the scripts on both objects.
        internal static void CheckTriggers()
        {
            // Messages here need no Rigidbody on either object, and neither OnTriggerStay nor
            // OnTriggerExit is ever sent; in Unity, trigger messages require a Rigidbody on one of
            // the pair.
            Collider[] all = All(~0);
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
                foreach (Collider other in all)
                {
                    if (other == trigger || other.gameObject == trigger.gameObject || !Overlap(trigger, other)) continue;
                    now.Add((trigger, other));
                    if (touching.Contains((trigger, other))) continue;
                    trigger.gameObject.SendMessage("OnTriggerEnter", other);
                    other.gameObject.SendMessage("OnTriggerEnter", trigger);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
