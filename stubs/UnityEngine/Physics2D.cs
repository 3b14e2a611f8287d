// Stand-in of the Unity 4 engine (UnityEngine): Physics2D and RaycastHit2D, and the engine's fixed physics step.
// Written from the calls in src/, not Unity's code. Queries test the shapes of Collider2D.cs (triggers included);
// the step moves the bodies, sends the trigger and collision messages when two colliders start or stop overlapping,
// and pushes bodies out of the solid colliders they overlap (PhysicsStep.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Answers ray, segment, 3D-ray and point queries by testing every collider in the scene
    /// registry that is live and whose layer the mask admits. Hits are sorted nearest first, and
    /// each query then returns the first hit or copies as many hits as the results array holds.
    /// IgnoreLayerCollision keeps a symmetric bit table of layer pairs, which the physics step
    /// reads through GetIgnoreLayerCollision.
    /// </summary>
    public struct RaycastHit2D
    {
        internal Vector2 m_Point;
        internal float m_Distance;
        internal Collider2D m_Collider;

        public Vector2 point
        {
            get { return m_Point; }
        }

        public Collider2D collider
        {
            get { return m_Collider; }
        }

        public Rigidbody2D rigidbody
        {
            get { return m_Collider != null ? m_Collider.attachedRigidbody : null; }
        }

        // The transform of the body that was hit, or of the collider when it has none, as in Unity.
        public Transform transform
        {
            get
            {
                Rigidbody2D body = rigidbody;
                if (body != null)
                {
                    return body.transform;
                }
                return m_Collider != null ? m_Collider.transform : null;
            }
        }

        // True when something was hit. RaycastHit2D has no == of its own: `hit == new RaycastHit2D()` compares these bools.
        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.m_Collider != null;
        }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private static readonly int[] ignoredLayers = new int[32];

        static Physics2D()
        {
            gravity = new Vector2(0f, -9.81f);
        }

        public static Vector2 gravity { get; set; }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
            {
                throw new ArgumentException("layer numbers must be between 0 and 31");
            }
            if (ignore)
            {
                ignoredLayers[layer1] |= 1 << layer2;
                ignoredLayers[layer2] |= 1 << layer1;
            }
            else
            {
                ignoredLayers[layer1] &= ~(1 << layer2);
                ignoredLayers[layer2] &= ~(1 << layer1);
            }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return (ignoredLayers[layer1] & (1 << layer2)) != 0;
        }

        // ---- queries ----

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            return Fill(Cast(origin, direction, distance, layerMask), results);
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(start, end - start, (end - start).magnitude, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask)
        {
            return Fill(Cast(start, end - start, (end - start).magnitude, layerMask), results);
        }

        public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = RayIntersections(ray, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static int GetRayIntersectionNonAlloc(Ray ray, RaycastHit2D[] results)
        {
            return GetRayIntersectionNonAlloc(ray, results, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static int GetRayIntersectionNonAlloc(Ray ray, RaycastHit2D[] results, float distance, int layerMask)
        {
            return Fill(RayIntersections(ray, distance, layerMask), results);
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            return OverlapPoint(point, DefaultRaycastLayers);
        }

        // Of the colliders containing the point, the one with the lowest z, as Unity sorts them.
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            Collider2D best = null;
            float bestZ = float.PositiveInfinity;
            foreach (Collider2D c in Registry<Collider2D>.Scene())
            {
                if (!c.IsLive || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float z = c.transform.position.z;
                if (z < bestZ && c.WorldShape().Contains(point.x, point.y))
                {
                    best = c;
                    bestZ = z;
                }
            }
            return best;
        }

        private static int Fill(List<RaycastHit2D> hits, RaycastHit2D[] results)
        {
            int count = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++)
            {
                results[i] = hits[i];
            }
            return count;
        }

        // Every collider that the ray or segment from origin meets within maxDistance, nearest first.
        private static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            float length = direction.magnitude;
            float dx = length > 0f ? direction.x / length : 0f;
            float dy = length > 0f ? direction.y / length : 0f;
            foreach (Collider2D c in Registry<Collider2D>.Scene())
            {
                if (!c.IsLive || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float distance;
                Vector2 normal;
                // The normal that the shape reports is dropped here, so a hit carries no normal,
                // unlike Unity's RaycastHit2D, which gives one.
                if (c.WorldShape().Raycast(origin.x, origin.y, dx, dy, maxDistance, out distance, out normal))
                {
                    RaycastHit2D hit = new RaycastHit2D();
                    hit.m_Collider = c;
                    hit.m_Distance = distance;
                    hit.m_Point = new Vector2(origin.x + dx * distance, origin.y + dy * distance);
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
            return hits;
        }

        // The 2D colliders that a 3D ray meets, each in the plane z = its transform's z, nearest first.
        private static List<RaycastHit2D> RayIntersections(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            if (d.z == 0f)
            {
                return hits;
            }
            foreach (Collider2D c in Registry<Collider2D>.Scene())
            {
                if (!c.IsLive || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t = (c.transform.position.z - o.z) / d.z;
                if (t < 0f || t > maxDistance)
                {
                    continue;
                }
                Vector3 p = o + d * t;
                if (c.WorldShape().Contains(p.x, p.y))
                {
                    RaycastHit2D hit = new RaycastHit2D();
                    hit.m_Collider = c;
                    hit.m_Distance = t;
                    hit.m_Point = new Vector2(p.x, p.y);
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
            return hits;
        }
    }
}
