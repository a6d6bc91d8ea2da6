// Part of the engine stand-in: an audio source keeps its clip and whether it plays; nothing is heard.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup;

        internal AudioClip m_Clip;
        internal bool m_Playing;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }

        /// <summary>Playing from Play until Stop, while the source has a clip and is active and enabled.</summary>
        public bool isPlaying { get { return m_Playing && m_Clip != null && isActiveAndEnabled; } }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_Playing = true;
        }

        public void Stop() { m_Playing = false; m_Paused = false; }

        internal bool m_Paused;
        public float volume = 1f;
        public float time;

        public void Pause() { if (m_Playing) { m_Playing = false; m_Paused = true; } }
        public void UnPause() { if (m_Paused) { m_Paused = false; m_Playing = true; } }
        public void PlayDelayed(float delay) { Play(); }

        /// <summary>A one-shot does not change the clip or isPlaying; the last one is kept as state.</summary>
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
        public AudioClip lastOneShot { get; private set; }
    }
}
