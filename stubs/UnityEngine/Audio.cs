// Engine stand-in: AudioSource keeps its clip, volume and play state; no sound is made.
using System;

namespace UnityEngine
{
    /// <summary>Playing lasts from Play until Stop (nothing ends it on its own); a source without a clip or not active and enabled is not playing.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        private float volumeValue = 1f;
        [NonSerialized] private bool playing;

        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        public bool isPlaying => playing && clip != null && isActiveAndEnabled;

        public void Play() { if (isActiveAndEnabled) playing = true; }
        public void Stop() { playing = false; time = 0f; }
    }
}
