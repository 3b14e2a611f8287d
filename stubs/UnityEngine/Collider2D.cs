// Stand-in of the Unity 4 engine (UnityEngine): the 2D colliders (Collider2D, BoxCollider2D, CircleCollider2D) and
// Collision2D, ContactPoint2D. Written from the calls in src/, not Unity's code.
// Shapes are in world space: a box is its center and size mapped through the transform (world scale, world rotation
// of its x axis in the xy plane: an oriented box); a circle is its mapped center with radius times the largest
// of the world scale's x and y. Nothing is sized from a sprite when a collider is added.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        internal Collider2D()
        {
            Registry<Collider2D>.Add(this);
        }

        public bool isTrigger { get; set; }

        // The Rigidbody2D on this object or the nearest one above it.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if ((object)body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Shape2D s = WorldShape();
                return new Bounds(new Vector3((s.minX + s.maxX) * 0.5f, (s.minY + s.maxY) * 0.5f, transform.position.z),
                    new Vector3(s.maxX - s.minX, s.maxY - s.minY, 0f));
            }
        }

        // Enabled, on an active object of the scene.
        internal bool IsLive
        {
            get { return !isDestroyed && (object)gameObject != null && !gameObject.isAsset && enabledFlag && gameObject.activeInHierarchy; }
        }

        internal abstract Shape2D WorldShape();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public BoxCollider2D()
        {
            size = new Vector2(1f, 1f);
        }

        public Vector2 size { get; set; }
        public Vector2 center { get; set; }

        internal override Shape2D WorldShape()
        {
            Transform t = transform;
            Vector3 c = t.TransformPoint(new Vector3(center.x, center.y, 0f));
            Vector3 px = t.TransformPoint(new Vector3(center.x + size.x * 0.5f, center.y, 0f));
            Vector3 py = t.TransformPoint(new Vector3(center.x, center.y + size.y * 0.5f, 0f));
            return Shape2D.Box(c, px - c, py - c);
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public CircleCollider2D()
        {
            radius = 0.5f;
        }

        public float radius { get; set; }
        public Vector2 center { get; set; }

        internal override Shape2D WorldShape()
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            return Shape2D.Circle(t.TransformPoint(new Vector3(center.x, center.y, 0f)),
                radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y)));
        }
    }

    /// <summary>
    /// Unity's ContactPoint2D also gives collider and otherCollider; this one gives only the point
    /// and the normal.
    /// </summary>
    public struct ContactPoint2D
    {
        internal Vector2 m_Point;
        internal Vector2 m_Normal;

        public Vector2 point
        {
            get { return m_Point; }
        }

        // Points from the other collider towards this one.
        public Vector2 normal
        {
            get { return m_Normal; }
        }
    }

    // What a script is told about the other side of a collision.
    public class Collision2D
    {
        /// <summary>
        /// Unity's Collision2D also gives the other body as its public rigidbody property; here it
        /// is kept only internally and used for transform and gameObject.
        /// </summary>
        internal Rigidbody2D m_Rigidbody;
        internal Collider2D m_Collider;
        internal ContactPoint2D[] m_Contacts = new ContactPoint2D[0];
        internal Vector2 m_RelativeVelocity;

        public Collider2D collider
        {
            get { return m_Collider; }
        }

        public Transform transform
        {
            get { return (object)m_Rigidbody != null ? m_Rigidbody.transform : m_Collider.transform; }
        }

        public GameObject gameObject
        {
            get { return (object)m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider.gameObject; }
        }

        public ContactPoint2D[] contacts
        {
            get { return m_Contacts; }
        }

        // The other body's velocity minus this one's.
        public Vector2 relativeVelocity
        {
            get { return m_RelativeVelocity; }
        }
    }

    // A collider's shape in world space: an oriented box (center, unit x axis, half sizes) or a circle.
    internal struct Shape2D
    {
        private const float Epsilon = 1e-6f;

        public bool isCircle;
        public float cx, cy;
        public float ux, uy;
        public float hx, hy;
        public float radius;
        public float minX, minY, maxX, maxY;

        public static Shape2D Box(Vector3 center, Vector3 halfX, Vector3 halfY)
        {
            Shape2D s = new Shape2D();
            s.cx = center.x;
            s.cy = center.y;
            s.hx = (float)Math.Sqrt(halfX.x * halfX.x + halfX.y * halfX.y);
            s.hy = (float)Math.Sqrt(halfY.x * halfY.x + halfY.y * halfY.y);
            if (s.hx > Epsilon)
            {
                s.ux = halfX.x / s.hx;
                s.uy = halfX.y / s.hx;
            }
            else if (s.hy > Epsilon)
            {
                s.ux = halfY.y / s.hy;
                s.uy = -halfY.x / s.hy;
            }
            else
            {
                s.ux = 1f;
            }
            float ex = s.hx * Math.Abs(s.ux) + s.hy * Math.Abs(s.uy);
            float ey = s.hx * Math.Abs(s.uy) + s.hy * Math.Abs(s.ux);
            s.SetBounds(ex, ey);
            return s;
        }

        public static Shape2D Circle(Vector3 center, float radius)
        {
            Shape2D s = new Shape2D();
            s.isCircle = true;
            s.cx = center.x;
            s.cy = center.y;
            s.radius = radius;
            s.SetBounds(radius, radius);
            return s;
        }

        private void SetBounds(float ex, float ey)
        {
            minX = cx - ex;
            maxX = cx + ex;
            minY = cy - ey;
            maxY = cy + ey;
        }

        // The local coordinates of a point in a box's frame (the y axis is the x axis turned by +90 degrees).
        private void ToLocal(float px, float py, out float lx, out float ly)
        {
            float dx = px - cx;
            float dy = py - cy;
            lx = dx * ux + dy * uy;
            ly = -dx * uy + dy * ux;
        }

        private void ToWorld(float lx, float ly, out float px, out float py)
        {
            px = cx + lx * ux - ly * uy;
            py = cy + lx * uy + ly * ux;
        }

        public bool Contains(float px, float py)
        {
            if (isCircle)
            {
                float dx = px - cx;
                float dy = py - cy;
                return dx * dx + dy * dy <= radius * radius;
            }
            float lx, ly;
            ToLocal(px, py, out lx, out ly);
            return Math.Abs(lx) <= hx && Math.Abs(ly) <= hy;
        }

        public bool BoundsOverlap(Shape2D o)
        {
            return minX <= o.maxX && o.minX <= maxX && minY <= o.maxY && o.minY <= maxY;
        }

        public bool Overlaps(Shape2D o)
        {
            if (!BoundsOverlap(o))
            {
                return false;
            }
            if (isCircle && o.isCircle)
            {
                float dx = o.cx - cx;
                float dy = o.cy - cy;
                float r = radius + o.radius;
                return dx * dx + dy * dy <= r * r;
            }
            if (isCircle || o.isCircle)
            {
                Shape2D box = isCircle ? o : this;
                Shape2D circle = isCircle ? this : o;
                float qx, qy;
                box.ClosestPoint(circle.cx, circle.cy, out qx, out qy);
                float dx = circle.cx - qx;
                float dy = circle.cy - qy;
                return dx * dx + dy * dy <= circle.radius * circle.radius;
            }
            float nx, ny, depth;
            return BoxSeparation(o, out nx, out ny, out depth);
        }

        private void ClosestPoint(float px, float py, out float qx, out float qy)
        {
            float lx, ly;
            ToLocal(px, py, out lx, out ly);
            ToWorld(Math.Max(-hx, Math.Min(hx, lx)), Math.Max(-hy, Math.Min(hy, ly)), out qx, out qy);
        }

        private float ProjectedRadius(float nx, float ny)
        {
            return hx * Math.Abs(ux * nx + uy * ny) + hy * Math.Abs(-uy * nx + ux * ny);
        }

        // Separating-axis test of two boxes; when they overlap, the axis of least overlap, pointing from o to this.
        private bool BoxSeparation(Shape2D o, out float nx, out float ny, out float depth)
        {
            nx = 0f;
            ny = 1f;
            depth = float.MaxValue;
            float dx = cx - o.cx;
            float dy = cy - o.cy;
            float[] axes = { ux, uy, -uy, ux, o.ux, o.uy, -o.uy, o.ux };
            for (int i = 0; i < axes.Length; i += 2)
            {
                float ax = axes[i];
                float ay = axes[i + 1];
                float distance = dx * ax + dy * ay;
                float overlap = ProjectedRadius(ax, ay) + o.ProjectedRadius(ax, ay) - Math.Abs(distance);
                if (overlap < 0f)
                {
                    return false;
                }
                if (overlap < depth)
                {
                    depth = overlap;
                    float sign = distance < 0f ? -1f : 1f;
                    nx = ax * sign;
                    ny = ay * sign;
                }
            }
            return true;
        }

        // For two overlapping shapes: a contact point, the normal pointing from o towards this, and how far this
        // would move along the normal to only touch o.
        public void Contact(Shape2D o, out Vector2 point, out Vector2 normal, out float depth)
        {
            if (isCircle && o.isCircle)
            {
                float dx = cx - o.cx;
                float dy = cy - o.cy;
                float d = (float)Math.Sqrt(dx * dx + dy * dy);
                normal = d > Epsilon ? new Vector2(dx / d, dy / d) : new Vector2(0f, 1f);
                // The point lies on o's surface, while Unity's physics puts a circle against
                // circle contact halfway between the two surfaces, so the two differ by half the
                // overlap depth.
                point = new Vector2(o.cx + normal.x * o.radius, o.cy + normal.y * o.radius);
                depth = radius + o.radius - d;
            }
            else if (isCircle)
            {
                o.CircleContact(cx, cy, radius, out point, out normal, out depth);
            }
            else if (o.isCircle)
            {
                CircleContact(o.cx, o.cy, o.radius, out point, out normal, out depth);
                normal = new Vector2(-normal.x, -normal.y);
            }
            else
            {
                float nx, ny;
                BoxSeparation(o, out nx, out ny, out depth);
                normal = new Vector2(nx, ny);
                // Two boxes get one contact point, the middle of where their axis-aligned bounds
                // overlap, while Unity's physics can report two contact points for a box against a
                // box.
                point = new Vector2((Math.Max(minX, o.minX) + Math.Min(maxX, o.maxX)) * 0.5f,
                    (Math.Max(minY, o.minY) + Math.Min(maxY, o.maxY)) * 0.5f);
            }
        }

        // A circle of radius r centered at (px, py) against this box: the point on the box, the normal from the box to
        // the circle and the overlap along it.
        private void CircleContact(float px, float py, float r, out Vector2 point, out Vector2 normal, out float depth)
        {
            float lx, ly;
            ToLocal(px, py, out lx, out ly);
            float qx = Math.Max(-hx, Math.Min(hx, lx));
            float qy = Math.Max(-hy, Math.Min(hy, ly));
            float nlx, nly;
            if (qx != lx || qy != ly)
            {
                float dx = lx - qx;
                float dy = ly - qy;
                float d = (float)Math.Sqrt(dx * dx + dy * dy);
                nlx = dx / d;
                nly = dy / d;
                depth = r - d;
            }
            else if (hx - Math.Abs(lx) < hy - Math.Abs(ly))
            {
                nlx = lx < 0f ? -1f : 1f;
                nly = 0f;
                qx = nlx * hx;
                depth = r + hx - Math.Abs(lx);
            }
            else
            {
                nlx = 0f;
                nly = ly < 0f ? -1f : 1f;
                qy = nly * hy;
                depth = r + hy - Math.Abs(ly);
            }
            float wx, wy;
            ToWorld(qx, qy, out wx, out wy);
            point = new Vector2(wx, wy);
            normal = new Vector2(nlx * ux - nly * uy, nlx * uy + nly * ux);
        }

        // A ray from (ox, oy) along the unit direction (dx, dy), or no direction: a ray starting inside hits at
        // distance 0 with the normal against the direction, as Unity's 2D raycasts do.
        public bool Raycast(float ox, float oy, float dx, float dy, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = new Vector2(-dx, -dy);
            if (Contains(ox, oy))
            {
                return true;
            }
            if (dx == 0f && dy == 0f)
            {
                return false;
            }
            if (isCircle)
            {
                float mx = ox - cx;
                float my = oy - cy;
                float b = mx * dx + my * dy;
                float c = mx * mx + my * my - radius * radius;
                float disc = b * b - c;
                if (b > 0f || disc < 0f)
                {
                    return false;
                }
                distance = -b - (float)Math.Sqrt(disc);
                if (distance > maxDistance)
                {
                    return false;
                }
                float hitX = ox + dx * distance;
                float hitY = oy + dy * distance;
                float len = (float)Math.Sqrt((hitX - cx) * (hitX - cx) + (hitY - cy) * (hitY - cy));
                normal = len > Epsilon ? new Vector2((hitX - cx) / len, (hitY - cy) / len) : new Vector2(-dx, -dy);
                return true;
            }
            float lox, loy;
            ToLocal(ox, oy, out lox, out loy);
            float ldx = dx * ux + dy * uy;
            float ldy = -dx * uy + dy * ux;
            float tEnter = 0f;
            float tExit = float.PositiveInfinity;
            float nlx = 0f;
            float nly = 0f;
            if (!Slab(lox, ldx, hx, ref tEnter, ref tExit, out bool enteredX) || !Slab(loy, ldy, hy, ref tEnter, ref tExit, out bool enteredY))
            {
                return false;
            }
            if (tEnter > maxDistance)
            {
                return false;
            }
            if (enteredY)
            {
                nly = ldy > 0f ? -1f : 1f;
            }
            else if (enteredX)
            {
                nlx = ldx > 0f ? -1f : 1f;
            }
            distance = tEnter;
            normal = new Vector2(nlx * ux - nly * uy, nlx * uy + nly * ux);
            return true;
        }

        private static bool Slab(float origin, float direction, float half, ref float tEnter, ref float tExit, out bool entered)
        {
            entered = false;
            if (Math.Abs(direction) < Epsilon)
            {
                return Math.Abs(origin) <= half;
            }
            float t1 = (-half - origin) / direction;
            float t2 = (half - origin) / direction;
            if (t1 > t2)
            {
                float swap = t1;
                t1 = t2;
                t2 = swap;
            }
            if (t1 > tEnter)
            {
                tEnter = t1;
                entered = true;
            }
            tExit = Math.Min(tExit, t2);
            return tEnter <= tExit;
        }
    }
}
