// Stand-in of the Unity 4 engine (UnityEngine): Random. Written from the calls in src/, not Unity's code.
namespace UnityEngine
{
    public sealed class Random
    {
        private static readonly System.Random generator = new System.Random();

        // 0..1, both ends included.
        public static float value
        {
            get { return (float)(generator.Next() / (double)(int.MaxValue - 1)); }
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min..max-1; min when both are equal; (max, min] when min is the greater.
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return generator.Next(min, max);
            }
            if (min > max)
            {
                return min - generator.Next(0, min - max);
            }
            return min;
        }
    }
}
