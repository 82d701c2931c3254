// Engine stand-in: AudioSource keeps its clip, volume and play state; no sound is made.
using System;

namespace UnityEngine
{
    public class AudioBehaviour : Behaviour { }

    /// <summary>Playing lasts from Play until Stop (nothing ends it on its own); a source without a clip or not active and enabled is not playing.</summary>
    public sealed class AudioSource : AudioBehaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float pitch = 1f;
        public float time;
        private float volumeValue = 1f;
        [NonSerialized] private bool playing;
        [NonSerialized] private bool paused;

        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        public bool isPlaying => playing && !paused && clip != null && isActiveAndEnabled;

        public void Play() { if (isActiveAndEnabled) { playing = true; paused = false; } }
        public void Stop() { playing = false; paused = false; time = 0f; }
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
