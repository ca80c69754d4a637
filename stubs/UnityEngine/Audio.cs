/* Stands in for Unity's AudioSource and AudioClip: settings and play state are held, no sound is made; one-shots are recorded for tests. */
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { name = ""; }
    }

    public class AudioSource : Behaviour
    {
        /* Clips passed to PlayOneShot, in order (stand-in record, not a Unity member). */
        public readonly List<AudioClip> PlayedOneShots = new List<AudioClip>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayedOneShots.Add(clip); }
    }
}
