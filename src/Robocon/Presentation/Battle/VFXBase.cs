/*
 * Base for visual effects that run as coroutines, with subclasses supplying the play, pause,
 * unpause and stop primitives and reporting IsRunning. Setup stores the model and target and
 * positions the TrackTarget. Play runs a coroutine that waits out the delay, enables tracking,
 * starts the primitive and then polls until the effect stops running or is stopped. Stop, Pause
 * and UnPause coordinate with that coroutine through the stop signal, the paused flag and the
 * stored coroutine handles.
 */
using System;
using System.Collections;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    [RequireComponent(typeof(TrackTarget))]
    public abstract class VFXBase : MonoBehaviour, IVFX
    {
        [Inspect] protected abstract bool IsRunning { get; }

        private Coroutine _playCoroutine;
        private Coroutine _unpauseCoroutine;
        [Inspect] private bool _stopSignal;
        private Action _destroyAction;

        private TrackTarget _track;

        [Inspect] public bool IsPlaying => _playCoroutine != null;
        [Inspect] public bool IsPaused { get; private set; }

        protected object Model { get; private set; }
        protected ITrackable Target { get; private set; }

        protected virtual void Awake()
        {
            _track = gameObject.GetComponent<TrackTarget>();
            // The tracker stays disabled until a play actually starts.
            if (_track == null) { _track = gameObject.AddComponent<TrackTarget>(); }
            _track.enabled = false;
        }

        public void Setup(object model, Vector3 position, Quaternion rotation,
            ITrackable target = null, Camera worldCamera = null, Camera uiCamera = null, bool is2D = false,
            Action destroyAction = null)
        {
            Model = model;
            Target = target;
            _playCoroutine = null;
            _stopSignal = false;
            _destroyAction = destroyAction;
            _track.Setup(position, rotation, target, worldCamera, uiCamera, is2D);
            SetupPrimitive();
        }

        protected virtual void SetupPrimitive()
        {
        }

        public void Dispose()
        {
            // While playing, the destroy action is passed to Stop and so runs only after the play
            // coroutine has finished; otherwise it runs at once.
            if (_playCoroutine != null)
            {
                Stop(_destroyAction);
            }
            else if (_destroyAction != null)
            {
                _destroyAction();
            }
        }

        public void Play(Action callback = null)
        {
            Play(0.0f, callback);
        }

        public void Play(float delay, Action callback = null)
        {
            Play(delay, 0.0f, callback);
        }

        public void Play(float delay, float timeout, Action callback = null)
        {
            // Play on a paused effect resumes it after the delay instead of restarting, and the
            // callback then fires when the resume is done rather than when playback ends.
            if (IsPaused)
            {
                UnPause(delay, callback);
                return;
            }

            // A second Play while running completes the new caller at once without restarting.
            if (IsPlaying)
            {
                if (callback != null)
                    callback();
                return;
            }

            // A play that ends at once, within StartCoroutine, keeps no handle.
            var completed = false;
            var coroutine = StartCoroutine(PlayCoroutine(delay, timeout, () =>
            {
                completed = true;
                _playCoroutine = null;
                _stopSignal = false;
                if (callback != null)
                    callback();
            }));
            // Without this check, a play that finished inside StartCoroutine would leave a stale
            // handle, and IsPlaying would stay true.
            if (!completed)
                _playCoroutine = coroutine;
        }

        private IEnumerator PlayCoroutine(float delay, float timeout, Action callback)
        {
            if (delay > 0)
                yield return new WaitForSeconds(delay);

            // A Stop issued during the delay skips the primitive entirely.
            if (_stopSignal)
            {
                if (callback != null)
                    callback();
                yield break;
            }

            var remainingTime = timeout;
            try
            {
                _track.enabled = true;
                PlayPrimitive();
            }
            finally
            {
            }

            // Paused time keeps the loop alive even when IsRunning is false, and it is not counted
            // against the timeout. With a timeout of 2 and 0.5-second frames, remainingTime
            // reaches 0 after four frames and goes below zero on the fifth, which stops the
            // effect. A timeout of 0 never expires.
            while ((IsPaused || IsRunning) && !_stopSignal)
            {
                yield return null;
                if (!IsPaused && timeout > 0f)
                {
                    remainingTime -= Time.deltaTime;
                    if (remainingTime < 0f)
                    {
                        // The started StopCoroutine waits for the handle to clear, which the
                        // callback below does.
                        Stop();
                        break;
                    }
                }
            }
            if (callback != null)
                callback();
        }

        public void Pause()
        {
            if (IsPaused)
                return;

            try
            {
                PausePrimitive();
                // The flag is set only after the primitive returns, so a throwing primitive leaves
                // the effect unpaused.
                IsPaused = true;
            }
            finally
            {
            }
        }

        public void UnPause(Action callback = null)
        {
            UnPause(0.0f, callback);
        }

        public void UnPause(float delay, Action callback = null)
        {
            // While an unpause is pending, further calls are absorbed and their callbacks fire
            // immediately.
            if (!IsPaused || _unpauseCoroutine != null)
            {
                if (callback != null)
                    callback();
                return;
            }

            _unpauseCoroutine = StartCoroutine(UnPauseCoroutine(delay, () =>
            {
                _unpauseCoroutine = null;
                if (callback != null)
                    callback();
            }));
        }

        private IEnumerator UnPauseCoroutine(float delay, Action callback)
        {
            if (delay > 0)
                yield return new WaitForSeconds(delay);

            // If the effect was stopped or already resumed during the delay, it is left as is, but
            // the callback still runs.
            if (IsPaused && !_stopSignal)
            {
                try
                {
                    UnPausePrimitive();
                    IsPaused = false;
                }
                finally
                {
                }
                if (callback != null)
                    callback();
            }
            else
            {
                if (callback != null)
                    callback();
            }
        }

        public void Stop(Action callback = null)
        {
            Stop(0.0f, callback);
        }

        public void Stop(float delay, Action callback = null)
        {
            StartCoroutine(StopCoroutine(delay, callback));
        }

        private IEnumerator StopCoroutine(float delay, Action callback)
        {
            if (delay > 0)
                yield return new WaitForSeconds(delay);

            _stopSignal = true;
            try
            {
                _track.enabled = false;
                StopPrimitive();
            }
            finally
            {
            }

            // Waits for the play coroutine to end after it sees the stop signal, so the callback
            // follows the end of playback; with nothing playing, the callback runs within the Stop
            // call itself.
            while (_playCoroutine != null)
            {
                yield return null;
            }

            _stopSignal = false;
            if (callback != null)
                callback();
        }

        protected abstract void PlayPrimitive();
        protected abstract void PausePrimitive();
        protected abstract void UnPausePrimitive();
        protected abstract void StopPrimitive();
    }
}
