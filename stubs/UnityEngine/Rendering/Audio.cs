// Stand-in for Unity's AudioSource, AudioClip and AudioListener (plays nothing; plain state; used by AudioManager and dialog phrases).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public void Play() { }
        public void Stop() { }
    }

    public class AudioListener : Behaviour
    {
    }
}
