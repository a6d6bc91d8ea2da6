// Part of the engine stand-in: an audio source keeps its clip and whether it plays; nothing is heard.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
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

        public void Stop() { m_Playing = false; }
    }
}
