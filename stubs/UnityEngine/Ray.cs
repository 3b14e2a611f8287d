// Stand-in of the Unity 4 engine (UnityEngine): Ray. Written from the calls in src/, not Unity's code.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 originValue;
        private Vector3 directionValue;

        public Ray(Vector3 origin, Vector3 direction)
        {
            originValue = origin;
            directionValue = direction.normalized;
        }

        public Vector3 origin
        {
            get { return originValue; }
            set { originValue = value; }
        }

        public Vector3 direction
        {
            get { return directionValue; }
            set { directionValue = value.normalized; }
        }

        public override string ToString()
        {
            return "Origin: " + originValue + ", Dir: " + directionValue;
        }
    }
}
