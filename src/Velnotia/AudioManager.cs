using System;
using System.Collections.Generic;
using UnityEngine;

namespace Velnotia
{
    /// <summary>
    /// Plays the game's sounds by key, each key through its own AudioSource so a looping sound can
    /// be stopped. Unknown or empty keys do nothing. GetInstance makes a silent one when the scene
    /// has none.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        [Serializable]
        public class Sound
        {
            public string key;
            public AudioClip clip;
            public bool loop;
        }

        public Sound[] sounds;

        private static AudioManager _instance;
        private readonly Dictionary<string, AudioSource> _sources = new Dictionary<string, AudioSource>();

        public static AudioManager GetInstance()
        {
            if (_instance == null)
                new GameObject("AudioManager").AddComponent<AudioManager>();
            return _instance;
        }

        void Awake()
        {
            _instance = this;
            foreach (var sound in sounds)
            {
                var source = gameObject.AddComponent<AudioSource>();
                source.playOnAwake = false;
                source.clip = sound.clip;
                source.loop = sound.loop;
                _sources[sound.key] = source;
            }
        }

        public void playSoundByKey(string key)
        {
            AudioSource source;
            if (!string.IsNullOrEmpty(key) && _sources.TryGetValue(key, out source))
                source.Play();
        }

        public void stopSoundByKey(string key)
        {
            AudioSource source;
            if (!string.IsNullOrEmpty(key) && _sources.TryGetValue(key, out source))
                source.Stop();
        }
    }
}
