// Stand-in of the Unity 4 engine (UnityEngine): LayerMask, a serialized bit mask of layers that converts to and from int.
// Written from the calls in src/, not Unity's code.
namespace UnityEngine
{
    public struct LayerMask
    {
        private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }
}
