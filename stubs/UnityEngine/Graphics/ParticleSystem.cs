// Part of the engine stand-in: a particle system keeps whether it plays and loops; no particles are simulated.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        internal bool m_Playing;
        internal bool m_Loop = true;

        /// <summary>
        /// This stays true until Pause or Stop, even when loop is false, because no time passes
        /// here. In Unity a non-looping system stops playing on its own.
        /// </summary>
        public bool isPlaying { get { return m_Playing; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) ps.m_Playing = true;
            else m_Playing = true;
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) ps.m_Playing = false;
            else m_Playing = false;
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) ps.m_Playing = false;
            else m_Playing = false;
        }
    }
}
