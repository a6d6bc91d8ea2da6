/*
 * Drives a float from a start to an end value over a duration as a coroutine; nothing happens
 * until the caller passes Start() to StartCoroutine. Each frame it calls onInterval with (start,
 * current, end), and at the end onComplete, if given, with (start, end, end).
 */
using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.Robocon.App.Common {
    public class LerpOverTimeController {
        private float _duration;
        private float _startValue;
        private float _endValue;
        private Action<float, float, float> _onInterval;
        private Action<float, float, float> _onComplete;

        public LerpOverTimeController(float duration, float startValue, float endValue, Action<float, float, float> onInterval,
            Action<float, float, float> onComplete = null) {

            _duration = duration;
            _startValue = startValue;
            _endValue = endValue;
            _onInterval = onInterval;
            _onComplete = onComplete;
        }

        public IEnumerator Start() {

            float elapsedTime = 0f;
            float currentValue = _startValue;

            while(elapsedTime <= _duration) {
                elapsedTime += Time.deltaTime;
                // Time advances before the lerp, so the first callback is already past the start
                // value, and Mathf.Lerp clamps the fraction to 0..1. With duration 1 and frames of
                // 0.4 s the callbacks get 40%, 80%, then the end value at 1.2 s, after which the
                // loop exits; a zero duration with a nonzero frame time gives one callback with
                // the end value.
                currentValue = Mathf.Lerp(_startValue, _endValue, elapsedTime/_duration);
                _onInterval(_startValue, currentValue, _endValue);
                yield return null;
            }

            if(_onComplete != null) {
                _onComplete(_startValue, _endValue, _endValue);
            }

            yield return null;
        }
    }
}
