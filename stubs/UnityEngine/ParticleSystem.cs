// Stand-in of the Unity 4 engine (UnityEngine): ParticleSystem, a plain holder that emits nothing visible; it
// brings its ParticleSystemRenderer, as in Unity. Written from the calls in src/, not Unity's code.
using System;

namespace UnityEngine
{
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        public ParticleSystem()
        {
            emissionRate = 10f;
            startSpeed = 5f;
            startLifetime = 5f;
            playbackSpeed = 1f;
        }

        public float emissionRate { get; set; }
        public float startSpeed { get; set; }
        public float startLifetime { get; set; }
        public float playbackSpeed { get; set; }
        public float gravityModifier { get; set; }

        public void Clear()
        {
        }

        public void Emit(int count)
        {
        }
    }
}
