/*
 * Base for camera effects with a play, pause, unpause and stop lifecycle run on coroutines, where
 * subclasses supply the Primitive hooks and IsRunning. Setup must precede Play, because it stores
 * the model, target and camera and resets the play state. Play starts a coroutine that polls
 * IsRunning once per frame. Stop raises a shared flag, calls StopPrimitive and waits until the
 * play coroutine clears its handle. Dispose stops a playing effect before running the destroy
 * action, and otherwise runs it at once.
 */
using System;
using System.Collections;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public abstract class CameraFXBase : MonoBehaviour, IDisposable, ICameraFX
    {
        protected object Model { get; private set; }
        protected ITrackable Target { get; private set; }
        protected Camera Camera { get; private set; }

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
        /// Stop sets this flag to end the play loop and to cancel a delayed start or unpause. It is
        /// cleared when the play completes or the stop finishes.
        /// </summary>
        [Inspect] private bool _stopSignal;
        private Action _destroyAction = null;

        public void Setup(object model, ITrackable target, Camera camera, Action destroyAction = null)
        {
            Model = model;
            Target = target;
            // A null camera falls back to Camera.main at setup time.
            Camera = camera ?? Camera.main;

            // Resets the play state so the instance can be set up again between plays.
            _playCoroutine = null;
            _stopSignal = false;
            _destroyAction = destroyAction;

            SetupPrimitive();
        }

        protected virtual void SetupPrimitive()
        {
        }

        public void Dispose()
        {
            if (IsPlaying)
            {
                // While the effect plays, the destroy action runs only after StopCoroutine sees
                // the play coroutine finish.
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

            // A second Play while already playing starts nothing and calls back immediately, not
            // when the play completes.
            if (IsPlaying)
            {
                callback?.Invoke();
                return;
            }

            // If PlayCoroutine finishes within StartCoroutine's first synchronous step (no delay
            // and IsRunning already false), the lambda has already cleared the state. Storing the
            // handle then would leave IsPlaying true with nothing running.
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

        private IEnumerator PlayCoroutine(float delay, float timeout, Action callback)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // A Stop that arrives during the start delay ends the play without ever calling
            // PlayPrimitive.
            if (_stopSignal)
            {
                callback?.Invoke();
                yield break;
            }

            var remainingTime = timeout;
            PlayPrimitive();
            // The loop keeps running while paused even when IsRunning is false. IsRunning is first
            // read in the same step as PlayPrimitive, so an effect that reports false ends
            // immediately.
            while ((IsPaused || IsRunning) && !_stopSignal)
            {
                yield return null;
                // Only unpaused frames count toward the timeout, and a timeout of 0 means no
                // limit. For example, a timeout of 1.5 at 60 fps ends after roughly 90 unpaused
                // frames.
                if (!IsPaused && timeout > 0)
                {
                    remainingTime -= Time.deltaTime;
                    if (remainingTime < 0)
                    {
                        // Stop starts a coroutine that waits on _playCoroutine. Breaking here lets
                        // the completion lambda clear that handle, and the stop then finishes on
                        // its next frame.
                        Stop();
                        break;
                    }
                }
            }

            callback?.Invoke();
        }


        protected abstract void PlayPrimitive();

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
            // A new stop coroutine starts even when nothing is playing. With no delay and no play
            // coroutine, it completes and calls back within this call.
            StartCoroutine(StopCoroutine(delay, callback));
        }

        private IEnumerator StopCoroutine(float delay, Action callback)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            _stopSignal = true;
            StopPrimitive();
            // This waits until the play coroutine notices the flag and runs its completion, which
            // can take until a pending start delay has elapsed.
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
