using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    public class SoundManager
    {
        private static SoundManager _instance;

        private readonly List<SoundClip> _sounds = new List<SoundClip>();

        public static SoundManager getInstance()
        {
            return _instance ??= new SoundManager();
        }

        /// <summary>
        /// Forgets the sounds added so far.
        /// </summary>
        public static void reset()
        {
            _instance = null;
        }

        public SoundClip addSound(AudioClip clip, string group)
        {
            var source = new GameObject("Sound " + group).AddComponent<AudioSource>();
            source.clip = clip;
            var sound = new SoundClip(source);
            _sounds.Add(sound);
            return sound;
        }
    }
}
