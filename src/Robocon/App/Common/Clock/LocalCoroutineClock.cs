/*
 * Ticks on the main thread through a coroutine. While enabled, every _updateInterval seconds it
 * records the current wall-clock second and notifies C# subscribers and the serialized UnityEvent.
 * Enabling starts the cycle and disabling stops it. Restart and RestartDelayed replace any running
 * cycle.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.App.Common.Clock
{
    /// <summary>
    /// Clock implementation that runs fully on the UI thread (instead of Timers like Clock.Timed)
    /// </summary>
    public class LocalCoroutineClock : MonoBehaviour, IClock
    {
        private event Action<long> _mainEvent;

        /// <summary>
        /// Interval between the processing of the event
        /// </summary>
        [SerializeField]
        private float _updateInterval = 0.25f;

        /// <summary>
        /// Event raised on every update cycle
        /// </summary>
        [SerializeField]
        private UnityEvent _event;

        /// <summary>
        /// Cached because a WaitForSeconds fixes its duration when created; the UpdateInterval
        /// setter rebuilds it.
        /// </summary>
        private WaitForSeconds _waitInterval = null;

        /// <summary>
        /// DateTime.Now.Second is the second within the current minute, so it ranges only from 0 to
        /// 59.
        /// </summary>
        private long _currentSeconds = 0;

        public long CurrentSeconds { get { return _currentSeconds; } }

        public float UpdateInterval
        {
            get { return _updateInterval; }
            set
            {
                _updateInterval = value;
                // The running cycle reads this field on each pass, so a new interval takes effect
                // after the current wait.
                _waitInterval = new WaitForSeconds(_updateInterval);
            }
        }

        private Coroutine _coroutine;

        private void Awake()
        {
            _currentSeconds = DateTime.Now.Second;
            // Awake runs before OnEnable, so the wait object exists before the first cycle starts.
            _waitInterval = new WaitForSeconds(_updateInterval);
        }

        private void OnEnable()
        {
            Restart();
        }

        private void OnDisable()
        {
            if (_coroutine == null)
            {
                return;
            }

            StopCoroutine(_coroutine);
            _coroutine = null;
        }

        /// <summary>
        /// Starts the clock timer.
        /// If you want to restart it call <see cref="Restart"/>.
        /// </summary>
        public void Restart()
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
                _coroutine = null;
            }

            _coroutine = StartCoroutine(UpdateCycle());
        }

        /// <summary>
        /// Stops ticking now and starts a fresh cycle one interval later, so no ticks occur in
        /// between.
        /// </summary>
        public void RestartDelayed()
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
                _coroutine = null;
            }

            Invoke("Restart", _updateInterval);
        }

        private System.Collections.IEnumerator UpdateCycle()
        {
            while (true)
            {
                // The first tick fires immediately when a cycle starts, before any wait.
                _currentSeconds = DateTime.Now.Second;
                RaiseEvent();
                yield return _waitInterval;
            }
        }

        private void RaiseEvent()
        {
            // Exceptions from listeners are swallowed so the cycle keeps running. A throw inside
            // the C# event still skips that event's later delegates.
            try
            {
                if (_mainEvent != null)
                {
                    _mainEvent(_currentSeconds);
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (_event != null)
                    _event.Invoke();
            }
            catch
            {

            }
        }

        public void SubscribeToSeconds(Action<long> action)
        {
            // Adding the same delegate twice makes it run twice per tick. Each unsubscribe removes
            // one copy.
            _mainEvent += action;
        }

        public void UnsubscribeToSeconds(Action<long> action)
        {
            _mainEvent -= action;
        }
    }
}
