using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Simple VFX/SFX based on a single Unity shuriken particle system.
    /// 
    /// Plays a single Unity shuriken particle system.
    /// Important: don't forget to disable the `Play On Awake` checkbox in editor.
    /// </summary>
    [Inspect]
    public class ParticleVFX : VFXBase
    {
        [SerializeField] private ParticleSystem _particles;

        #region Properties

        [Inspect] protected override bool IsRunning
        {
            // Reports running while the system or its children still play, so emission stops only
            // once the last particles have died.
            get { return _particles != null && _particles.isPlaying; }
        }

        #endregion

        #region Unity

        protected override void Awake()
        {
            base.Awake();
            if (_particles == null)
                _particles = gameObject.GetComponent<ParticleSystem>();
            if (_particles == null)
                _particles = gameObject.GetComponentInChildren<ParticleSystem>();
            if (_particles == null)
                return;
        }

        #endregion

        #region Primitives

        protected override void PlayPrimitive()
        {
            if (_particles != null)
                _particles.Play();
        }

        protected override void PausePrimitive()
        {
            if (_particles == null) return;
            // Passing true pauses and resumes child particle systems along with this one.
            _particles.Pause(true);
        }

        protected override void UnPausePrimitive()
        {
            if (_particles == null) return;
            _particles.Play(true);
        }

        protected override void StopPrimitive()
        {
            if (_particles != null)
                _particles.Stop(true);
        }

        #endregion
    }
}
