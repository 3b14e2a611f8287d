// Stand-in of the Unity 4 engine (UnityEngine): Animator, AnimatorStateInfo, AnimatorTransitionInfo.
// Written from the calls in src/, not Unity's code. There is no controller: bool and int parameters are kept as
// set and read back (a trigger stays set until ResetTrigger), Play sets a layer's current state, and there is never
// a transition. Clips are art and are not played: no animation event is sent.
// StringToHash is the CRC-32 of the name, as Unity computes it.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int m_NameHash;

        public int nameHash
        {
            get { return m_NameHash; }
        }
    }

    public struct AnimatorTransitionInfo
    {
        public int nameHash
        {
            get { return 0; }
        }
    }

    public sealed class Animator : Behaviour
    {
        private sealed class LayerState
        {
            public string name;
        }

        private static readonly uint[] crcTable = MakeCrcTable();

        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private readonly Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
        private float speedValue = 1f;

        private static uint[] MakeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return (int)(crc ^ 0xFFFFFFFFu);
        }

        public float speed
        {
            get { return speedValue; }
            set
            {
                speedValue = value;
            }
        }

        public void SetTrigger(string name)
        {
            bools[name] = true;
        }

        public void ResetTrigger(string name)
        {
            bools[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return ints.TryGetValue(name, out value) ? value : 0;
        }

        public void SetFloat(string name, float value)
        {
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        // Layer -1 is the first layer.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            LayerState state = Layer(layer < 0 ? 0 : layer);
            state.name = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState state = Layer(layerIndex);
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_NameHash = state.name != null ? StringToHash(state.name) : 0;
            return info;
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            return new AnimatorTransitionInfo();
        }

        private LayerState Layer(int index)
        {
            LayerState state;
            if (!layers.TryGetValue(index, out state))
            {
                state = new LayerState();
                layers[index] = state;
            }
            return state;
        }
    }
}
