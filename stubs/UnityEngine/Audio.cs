// Stand-in of the Unity 4 engine (UnityEngine): AudioSource and AudioClip, plain holders that play no sound.
// Written from the calls in src/, not Unity's code. AudioClip.Create makes a clip of a given length for the Host
// (example/ and the tests), in the Unity 4 form.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public int samples { get; private set; }
        public int frequency { get; private set; }

        // In seconds.
        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip clip = new AudioClip { samples = lengthSamples, frequency = frequency };
            clip.name = name;
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioSource()
        {
            volume = 1f;
        }

        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
        }
    }
}
