// Stand-in for Unity's animation, particles and audio: they keep their state; nothing is drawn or
// heard. Written from what the game's scripts call; not Unity's own code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        Dictionary<string, int> integers;

        public void SetInteger(string name, int value)
        {
            if (integers == null) integers = new Dictionary<string, int>();
            integers[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}
