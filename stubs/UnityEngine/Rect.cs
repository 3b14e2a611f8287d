// Stand-in of the Unity 4 engine (UnityEngine): Rect. Written from the calls in src/, not Unity's code.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Holds x, y, width and height, and == compares them exactly. Unlike Unity's Rect, it has no
    /// edge properties such as xMin or xMax and no Contains.
    /// </summary>
    public struct Rect
    {
        private float xValue;
        private float yValue;
        private float widthValue;
        private float heightValue;

        public Rect(float left, float top, float width, float height)
        {
            xValue = left;
            yValue = top;
            widthValue = width;
            heightValue = height;
        }

        public float x
        {
            get { return xValue; }
            set { xValue = value; }
        }

        public float y
        {
            get { return yValue; }
            set { yValue = value; }
        }

        public float width
        {
            get { return widthValue; }
            set { widthValue = value; }
        }

        public float height
        {
            get { return heightValue; }
            set { heightValue = value; }
        }

        public static bool operator ==(Rect lhs, Rect rhs)
        {
            return lhs.xValue == rhs.xValue && lhs.yValue == rhs.yValue && lhs.widthValue == rhs.widthValue && lhs.heightValue == rhs.heightValue;
        }

        public static bool operator !=(Rect lhs, Rect rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Rect && this == (Rect)other;
        }

        public override int GetHashCode()
        {
            return xValue.GetHashCode() ^ (widthValue.GetHashCode() << 2) ^ (yValue.GetHashCode() >> 2) ^ (heightValue.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", xValue, yValue, widthValue, heightValue);
        }
    }
}
