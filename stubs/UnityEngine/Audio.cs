// Stand-in for the Unity engine (not the engine): no sound is made; Play prints the clip's name.
using System;

namespace UnityEngine
{
    /// <summary>A named sound asset; there is no sound behind it.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip current;

        /// <summary>A new clip stops the one playing.</summary>
        public AudioClip clip
        {
            get { return current; }
            set
            {
                if (value != current) isPlaying = false;
                current = value;
            }
        }

        public float volume = 1f;

        /// <summary>From Play until Stop: clips play on as if looped.</summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (current == null) return;
            isPlaying = true;
            Console.WriteLine("  sound: " + current.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
