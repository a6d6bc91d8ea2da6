/*
 * Base for positional sound effects, with the same coroutine-driven play, pause, unpause and stop
 * lifecycle as CameraFXBase, plus a mixer channel and a TrackTarget. Awake ensures a TrackTarget
 * exists and disables it. Setup stores the channel, model and target, positions the tracker, and
 * must precede Play. The tracker is enabled when playback begins and disabled as soon as a stop
 * begins, and subclasses implement the primitives and IsRunning.
 */
using System;
using System.Collections;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;
using UnityEngine.Audio;

namespace BridaFen.Robocon.Presentation.Battle
{
    [RequireComponent(typeof(TrackTarget))]
    public abstract class SFXBase : MonoBehaviour, IDisposable, ISFX
    {
        protected object Model { get; private set; }
        protected ITrackable Target { get; private set; }

        /// <summary>
        /// IsPlaying comes from the stored coroutine handle, which the completion lambda in Play
        /// clears.
        /// </summary>
        public bool IsPlaying => _playCoroutine != null;
        public bool IsPaused { get; private set; }

        protected abstract bool IsRunning { get; }
        private Coroutine _playCoroutine;
        private Coroutine _unpauseCoroutine;
        /// <summary>
        /// Stop sets this flag to end the play loop and cancel a pending unpause. It is cleared
        /// when the play completes or the stop finishes.
        /// </summary>
        [Inspect] private bool _stopSignal;
        private Action _destroyAction = null;

        /// <summary>
        /// Stores the mixer group passed to Setup. Subclasses read it through Channel, for example
        /// in SetupPrimitive.
        /// </summary>
        private AudioMixerGroup _channel;

        protected AudioMixerGroup Channel => _channel;

        private TrackTarget _track;

        protected virtual void Awake()
        {
            // Setup dereferences _track, so Awake must have run before Setup is called.
            _track = gameObject.GetComponent<TrackTarget>();
            if (_track == null) { _track = gameObject.AddComponent<TrackTarget>(); }
            _track.enabled = false;
        }

        public void Setup(AudioMixerGroup channel, object model, Vector3 position, ITrackable target = null,
            Action destroyAction = null)
        {
            _channel = channel;
            Model = model;
            Target = target;

            _playCoroutine = null;
            _stopSignal = false;
            _destroyAction = destroyAction;

            // The tracker gets the start position, the optional target and identity rotation.
            _track.Setup(position, Quaternion.identity, Target, null);

            // SetupPrimitive runs last, so subclasses see the new Channel, Model and Target.
            SetupPrimitive();
        }

        protected virtual void SetupPrimitive()
        {
        }

        public void Dispose()
        {
            if (IsPlaying)
            {
                Stop(_destroyAction);
            }
            else
            {
                _destroyAction?.Invoke();
            }
        }

        public void Play(Action callback = null)
        {
            Play(0, callback);
        }

        public void Play(float delay, Action callback = null)
        {
            Play(delay, 0, callback);
        }

        public void Play(float delay, float timeout, Action callback = null)
        {
            // Play on a paused effect acts as an unpause with the same delay and ignores the
            // timeout.
            if (IsPaused)
            {
                UnPause(delay, callback);
                return;
            }

            // A second Play while already playing starts nothing and calls back immediately.
            if (IsPlaying)
            {
                callback?.Invoke();
                return;
            }

            // The completion lambda clears the coroutine handle and the stop flag, so the instance
            // can be replayed; a play that ends at once, within StartCoroutine, keeps no handle.
            var completed = false;
            var coroutine = StartCoroutine(PlayCoroutine(delay, timeout, () =>
            {
                completed = true;
                _playCoroutine = null;
                _stopSignal = false;
                callback?.Invoke();
            }));
            if (!completed)
            {
                _playCoroutine = coroutine;
            }
        }

        /// <summary>
        /// Unlike CameraFXBase, this coroutine hands the delay to PlayPrimitive instead of waiting
        /// itself, so tracking, the loop and the timeout all start at once. With a timeout of 2 and
        /// a delay of 0.5 on a subclass that delays its start, playback is stopped 2 unpaused
        /// seconds after Play, about 1.5 seconds into the sound.
        /// </summary>
        private IEnumerator PlayCoroutine(float delay, float timeout, Action callback)
        {
            _track.enabled = true;
            var remainingTime = timeout;
            PlayPrimitive(delay);
            // IsRunning is read in the same step as PlayPrimitive. If nothing started, the loop is
            // skipped and the callback runs within StartCoroutine.
            while ((IsPaused || IsRunning) && !_stopSignal)
            {
                yield return null;
                // Only unpaused frames count toward the timeout, and a timeout of 0 means no
                // limit.
                if (!IsPaused && timeout > 0)
                {
                    remainingTime -= Time.deltaTime;
                    if (remainingTime < 0)
                    {
                        // Stop waits on _playCoroutine. Breaking here lets the completion lambda
                        // clear that handle, and the stop then finishes on its next frame.
                        Stop();
                        break;
                    }
                }
            }

            callback?.Invoke();
        }


        protected abstract void PlayPrimitive(float sfxDelay);

        public void Pause()
        {
            if (IsPaused)
            {
                return;
            }

            PausePrimitive();
            IsPaused = true;
        }

        protected abstract void PausePrimitive();

        public void UnPause(Action callback = null)
        {
            UnPause(0, callback);
        }

        public void UnPause(float delay, Action callback = null)
        {
            // Calling UnPause on an unpaused effect, or while another unpause is pending, calls
            // back at once and changes nothing.
            if (!IsPaused || _unpauseCoroutine != null)
            {
                callback?.Invoke();
                return;
            }

            _unpauseCoroutine = StartCoroutine(UnPauseCoroutine(delay, () =>
            {
                _unpauseCoroutine = null;
                callback?.Invoke();
            }));
        }

        private IEnumerator UnPauseCoroutine(float delay, Action callback)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // The state is rechecked after the delay, so a stop or another completed unpause in
            // the meantime cancels this one.
            if (!IsPaused || _stopSignal)
            {
                callback?.Invoke();
                yield break;
            }

            UnPausePrimitive();
            IsPaused = false;
            callback?.Invoke();
        }

        protected abstract void UnPausePrimitive();

        public void Stop(Action callback = null)
        {
            Stop(0, callback);
        }

        public void Stop(float delay, Action callback = null)
        {
            // A new stop coroutine starts even when nothing is playing. With no delay, it then
            // completes and calls back within this call.
            StartCoroutine(StopCoroutine(delay, callback));
        }

        private IEnumerator StopCoroutine(float delay, Action callback)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            _stopSignal = true;
            // Tracking stops as soon as the stop begins, before the play loop has ended.
            _track.enabled = false;
            StopPrimitive();
            // This waits until the play coroutine notices the flag and runs its completion lambda.
            while (_playCoroutine != null)
            {
                yield return null;
            }

            // Clearing the pause here makes the next Play start fresh instead of unpausing.
            IsPaused = false;
            _stopSignal = false;
            callback?.Invoke();
        }

        protected abstract void StopPrimitive();
    }
}
