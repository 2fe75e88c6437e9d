// Stand-in for Unity's AudioSource, AudioClip and AudioListener (plays nothing; plain state; used by AudioManager and dialog phrases).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public int samples, channels = 1, frequency = 44100;
        public AudioClip() { }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time, spatialBlend, panStereo, minDistance = 1f, maxDistance = 500f;
        public bool loop, mute, playOnAwake = true, bypassEffects, ignoreListenerPause;
        public int priority = 128;
        [SerializeField] bool playing;
        public AudioClip lastOneShot;
        public int oneShots;

        // True after Play until Stop (or Pause); the stand-in plays no sound.
        public bool isPlaying { get { return playing && enabled && gameObject.activeInHierarchy; } }
        public void Play() { playing = true; time = 0; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayScheduled(double t) { Play(); }
        public void Stop() { playing = false; time = 0; }
        public void Pause() { playing = false; }
        public void UnPause() { playing = true; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { lastOneShot = c; oneShots++; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
