using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.App.Audio
{
    /// <summary>
    /// Cross-fades between two sources. The current source plays at _maxVolume while the other sits
    /// idle at _minVolume.
    /// </summary>
    public class AudioQueue : MonoBehaviour
    {
        [SerializeField]
        private AudioSource _source1;
        [SerializeField]
        private AudioSource _source2;

        [SerializeField]
        private float _maxVolume = 1f;
        [SerializeField]
        private float _minVolume;

        [SerializeField]
        private AnimationCurve _transitionCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

        private AudioSource[] _sourceIndex;
        private int _currentSource;

        private Coroutine _currentTransition;

        private void Awake()
        {
            // Both sources must be assigned before Awake, otherwise Awake throws.
            _sourceIndex = new[] { _source1, _source2 };
            _currentSource = 0;
            _source1.volume = _maxVolume;
            _source1.Play();

            _source2.volume = _minVolume;
            _source2.Stop();
        }

        /// <summary>
        /// Enqueues an audio clip and blends the result with a transition time
        /// </summary>
        /// <param name="clip">The clip to play</param>
        /// <param name="transitionTime">The amount of time to blend to it from the current playing clip in the queue</param>
        /// <param name="force">Whether or not to force this to happen</param>
        /// <returns>Whether or not this was successful</returns>
        public bool Enqueue(AudioClip clip, float transitionTime = 0f, bool force = false)
        {
            // Enqueueing the clip that is already playing does nothing and reports success, unless
            // force is set.
            if (clip == _sourceIndex[_currentSource].clip && !force)
            {
                return true;
            }

            // An interrupted fade is dropped mid-way. The next fade starts from whatever volume
            // the old source had reached.
            if (_currentTransition != null)
            {
                this.StopCoroutine(_currentTransition);
                _currentTransition = null;
            }

            var from = _sourceIndex[_currentSource];
            _currentSource = (_currentSource + 1) % _sourceIndex.Length;
            var to = _sourceIndex[_currentSource];

            // The sources are swapped immediately, so Pause, UnPause and SetClipPosition act on
            // the incoming source while the fade is still running.
            _currentTransition = StartCoroutine(TransitionCoroutine(from, to, clip, transitionTime, () => _currentTransition = null));

            // The coroutine has already assigned the clip by the time StartCoroutine returns, so
            // this is true whenever the source is active.
            return clip == _sourceIndex[_currentSource].clip;
        }

        private IEnumerator<YieldInstruction> TransitionCoroutine(AudioSource from, AudioSource to, AudioClip clip, float transitionTime, Action callback = null)
        {
            to.Stop();
            to.volume = _minVolume;

            to.clip = clip;
            to.Play();

            var fromStartVolume = from.volume;
            for (var transitionTotalTime = 0f; transitionTotalTime < transitionTime; transitionTotalTime += Time.deltaTime)
            {
                // The curve is sampled in normalised progress, so it spans the whole transition time.
                var progress = Mathf.Clamp(_transitionCurve.Evaluate(transitionTotalTime / transitionTime), 0f, 1f);
                from.volume = Mathf.Lerp(fromStartVolume, _minVolume, progress);
                to.volume = Mathf.Lerp(_minVolume, _maxVolume, progress);
                yield return null;
            }
            // A transitionTime of 0 or less skips the loop and switches instantly.
            from.volume = _minVolume;
            from.Stop();

            callback?.Invoke();

            to.volume = _maxVolume;
        }

        public void Pause()
        {
            _sourceIndex[_currentSource].Pause();
        }

        public void UnPause()
        {
            _sourceIndex[_currentSource].UnPause();
        }

        public void SetClipPosition(float position)
        {
            _sourceIndex[_currentSource].time = position;
        }

    }
}
