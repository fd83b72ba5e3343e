/*
 * Wraps an AudioSource so that Play starts whatever clip the source holds; SoundManager.addSound
 * makes one for each sound it adds.
 */
using UnityEngine;

namespace EduUtils.Sound
{
    public class SoundClip
    {
        private readonly AudioSource _source;

        public SoundClip(AudioSource source)
        {
            _source = source;
        }

        public void Play()
        {
            _source.Play();
        }
    }
}
