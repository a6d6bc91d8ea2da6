/*
 * Drives a target reticle through an Animator. PlayPrimitive fires the play trigger, waits a fixed
 * number of seconds in a coroutine, then fires the stop trigger, and IsRunning is true exactly
 * while that coroutine is held. StopPrimitive ends it early, while pause and unpause only freeze
 * and resume the Animator.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Simple VFX/SFX based on a single Unity 5.x Mecanim Animator.
    /// 
    /// Players Unity 5.x Mecanim Animator
    /// </summary>
    public class TargetReticleVFX :
        VFXBase
    {
        private Coroutine _current;
        [SerializeField] private Animator _animator;
        [SerializeField] private string _playTrigger = "Play";
        [SerializeField] private string _stopTrigger = "Stop";
        /// <summary>
        /// Seconds between the play and stop triggers.
        /// </summary>
        [SerializeField] private float _duration = 1f;

        #region Properties

        protected override bool IsRunning
        {
            get { return _current != null; }
        }

        #endregion

        #region Unity

        protected override void Awake()
        {
            base.Awake();

            // If no animator was specified, try to find one
            if (_animator == null)
                _animator = gameObject.GetComponent<Animator>();
            if (_animator == null)
                _animator = gameObject.GetComponentInChildren<Animator>();
        }

        protected override void SetupPrimitive()
        {
        }

        #endregion

        #region Primitives

        protected override void PlayPrimitive()
        {
            // A second play cancels the running wait first, so only one countdown drives the
            // triggers and the reticle restarts its full duration.
            if (_current != null)
            {
                StopCoroutine(_current);
                _current = null;
            }

            _current = StartCoroutine(PlayCoroutine(() =>
            {
                // Clearing the handle here is what makes IsRunning turn false when the wait ends
                // on its own.
                _current = null;
            }));
        }

        private IEnumerator PlayCoroutine(Action callback)
        {
            _animator.SetTrigger(_playTrigger);

            yield return new WaitForSeconds(_duration);

            _animator.SetTrigger(_stopTrigger);
            callback();
        }

        protected override void PausePrimitive()
        {
            if (_animator == null) return;
            _animator.enabled = false;
        }

        protected override void UnPausePrimitive()
        {
            if (_animator == null) return;
            _animator.enabled = true;
        }

        protected override void StopPrimitive()
        {
            if (_current != null)
            {
                // Clearing a play trigger the Animator has not yet consumed keeps it from firing
                // after the stop. Nothing happens when no coroutine is running.
                _animator.ResetTrigger(_playTrigger);
                _animator.SetTrigger(_stopTrigger);
                StopCoroutine(_current);
                _current = null;
            }
        }

        #endregion
    }
}
