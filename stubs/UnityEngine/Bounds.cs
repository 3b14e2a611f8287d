// Stand-in of the Unity 4 engine (UnityEngine): Bounds. Written from the calls in src/, not Unity's code.
namespace UnityEngine
{
    /// <summary>
    /// Unity's Bounds also has min, max, Contains, Encapsulate, Intersects and the == and !=
    /// operators; this stub has none of them.
    /// </summary>
    public struct Bounds
    {
        private Vector3 centerValue;
        private Vector3 extentsValue;

        public Bounds(Vector3 center, Vector3 size)
        {
            centerValue = center;
            extentsValue = size * 0.5f;
        }

        public Vector3 center
        {
            get { return centerValue; }
            set { centerValue = value; }
        }

        public Vector3 size
        {
            get { return extentsValue * 2f; }
            set { extentsValue = value * 0.5f; }
        }

        public Vector3 extents
        {
            get { return extentsValue; }
            set { extentsValue = value; }
        }

        public override bool Equals(object other)
        {
            if (!(other is Bounds))
            {
                return false;
            }
            Bounds b = (Bounds)other;
            return centerValue.Equals(b.centerValue) && extentsValue.Equals(b.extentsValue);
        }

        public override int GetHashCode()
        {
            return centerValue.GetHashCode() ^ (extentsValue.GetHashCode() << 2);
        }

        public override string ToString()
        {
            return "Center: " + centerValue + ", Extents: " + extentsValue;
        }
    }
}
