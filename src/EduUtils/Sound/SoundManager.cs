using UnityEngine;

namespace EduUtils.Sound
{
    public class SoundManager
    {
        private static SoundManager _instance;

        public static SoundManager getInstance()
        {
            return _instance ??= new SoundManager();
        }

        /// <summary>
        /// Drops the instance, so the next getInstance makes a new one.
        /// </summary>
        public static void reset()
        {
            _instance = null;
        }

        public SoundClip addSound(AudioClip clip, string group)
        {
            var source = new GameObject("Sound " + group).AddComponent<AudioSource>();
            source.clip = clip;
            return new SoundClip(source);
        }
    }
}
