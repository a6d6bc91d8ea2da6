/*
 * Shows a TrailRenderer for a while. Awake saves the authored trail time, then zeroes it and
 * disables the renderer. SetupPrimitive restores the time, and PlayPrimitive enables the trail
 * and, when _maxLifespan is positive, starts a coroutine that turns it off after that many
 * seconds. IsRunning follows the renderer's enabled flag.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Simple VFX/SFX based on a single Unity trail.
    ///
    /// Allows for infinite duration or finite duration and in the latter case
    /// callback.
    /// </summary>
    [Inspect]
    public class TrailVFX : VFXBase
    {
        [SerializeField] private TrailRenderer _trail;
        /// <summary>
        /// Zero or less means the trail stays on until StopPrimitive.
        /// </summary>
        [SerializeField] private float _maxLifespan;

        private Coroutine _timer;

        /// <summary>
        /// The authored trail time, which every restore goes back to.
        /// </summary>
        private float _time;

        [Inspect] protected override bool IsRunning
        {
            get { return _trail != null && _trail.enabled; }
        }

        protected override void Awake()
        {
            base.Awake();

            if (_trail == null)
                _trail = gameObject.GetComponent<TrailRenderer>();
            if (_trail == null)
                _trail = gameObject.GetComponentInChildren<TrailRenderer>();
            if (_trail == null)
                return;

            _time = _trail.time;
            _trail.time = 0f;
            _trail.enabled = false;
        }

        protected override void SetupPrimitive()
        {
            if (_trail != null)
                _trail.time = _time;
        }

        protected override void PlayPrimitive()
        {
            if (_trail == null)
                return;
            _trail.enabled = true;
            if (_maxLifespan > 0.0f)
            {
                _timer = StartCoroutine(
                    TimerCoroutine(_maxLifespan, () =>
                        {
                            _trail.enabled = false;
                            _timer = null;
                        }
                    )
                );
            }
        }

        protected IEnumerator TimerCoroutine(float duration, Action callback)
        {
            yield return new WaitForSeconds(duration);
            if (callback != null)
                callback();
        }

        protected override void PausePrimitive()
        {
            if (_trail == null)
                return;
            // An infinite time keeps existing segments from fading while paused; unpausing puts
            // back the saved time.
            _trail.time = float.PositiveInfinity;
        }

        protected override void UnPausePrimitive()
        {
            if (_trail == null)
                return;
            _trail.time = _time;
        }

        protected override void StopPrimitive()
        {
            // Cancelling the timer keeps an old countdown from switching off a later play.
            if (_timer != null)
            {
                StopCoroutine(_timer);
                _timer = null;
            }

            if (_trail != null)
            {
                // A zero time drops the trail already drawn, and SetupPrimitive has to run before
                // the next play for the trail to show again.
                _trail.time = 0f;
                _trail.enabled = false;
            }
        }
    }
}
