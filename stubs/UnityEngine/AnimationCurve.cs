// Stand-in of the Unity 4 engine (UnityEngine): AnimationCurve and Keyframe. Written from the calls in src/, not Unity's code.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        private float timeValue;
        private float valueValue;
        private float inTangentValue;
        private float outTangentValue;

        public Keyframe(float time, float value)
        {
            timeValue = time;
            valueValue = value;
            inTangentValue = 0f;
            outTangentValue = 0f;
        }

        public float time
        {
            get { return timeValue; }
            set { timeValue = value; }
        }

        public float value
        {
            get { return valueValue; }
            set { valueValue = value; }
        }

        public float inTangent
        {
            get { return inTangentValue; }
            set { inTangentValue = value; }
        }

        public float outTangent
        {
            get { return outTangentValue; }
            set { outTangentValue = value; }
        }
    }

    // Serializable: a script's curve field is copied when its object is instantiated, as Unity's serializer does.
    [Serializable]
    public sealed class AnimationCurve
    {
        private Keyframe[] keyList;

        public AnimationCurve()
        {
            keyList = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // Sorted by time; reading gives a copy, as in Unity.
        public Keyframe[] keys
        {
            get { return (Keyframe[])keyList.Clone(); }
            set
            {
                Keyframe[] copy = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                float[] times = new float[copy.Length];
                for (int i = 0; i < copy.Length; i++)
                {
                    times[i] = copy[i].time;
                }
                Array.Sort(times, copy);
                keyList = copy;
            }
        }

        // Cubic Hermite between the two keys around time, with the left key's outTangent and
        // the right key's inTangent; clamped to the first and last key outside them.
        public float Evaluate(float time)
        {
            int count = keyList.Length;
            if (count == 0)
            {
                return 0f;
            }
            if (count == 1 || time <= keyList[0].time)
            {
                return keyList[0].value;
            }
            if (time >= keyList[count - 1].time)
            {
                return keyList[count - 1].value;
            }
            int right = 1;
            while (keyList[right].time < time)
            {
                right++;
            }
            Keyframe k0 = keyList[right - 1];
            Keyframe k1 = keyList[right];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            if (float.IsInfinity(k0.outTangent) || float.IsNaN(k0.outTangent) || float.IsInfinity(k1.inTangent) || float.IsNaN(k1.inTangent))
            {
                return k0.value;
            }
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
