// Stand-in for the Unity engine's audio, animation and art: nothing is heard or drawn. Clips,
// textures and sprites are named blank placeholders; a sound that starts writes a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        bool paused;

        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
            Console.WriteLine("[audio] " + name + " plays " + clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Console.WriteLine("[audio] " + name + " plays " + oneShot + " once");
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || paused;
            paused = false;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            // An unknown name gives false here with no message, where Unity also warns that the
            // parameter does not exist.
            return bools.TryGetValue(name, out bool value) && value;
        }
    }
}
