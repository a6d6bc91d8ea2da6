using System;
using System.Collections;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// The screen that covers the board between waves and names the coming wave. Enter fades it in
    /// and Exit fades it out; each calls back with true once its fade is over, or with false when
    /// the fade is cut short by the next one or by the screen being disabled.
    /// </summary>
    public class WaveTransition : MonoBehaviour
    {
        /// <summary>
        /// Optional; without it the screen shows and hides at once.
        /// </summary>
        [SerializeField]
        private CanvasGroup _canvasGroup;

        [SerializeField]
        private float _enterDuration = 0.5f;

        [SerializeField]
        private float _exitDuration = 0.5f;

        [SerializeField]
        private Text _waveText;

        /// <summary>
        /// {0} is the wave number, from 1, and {1} the number of waves.
        /// </summary>
        [SerializeField]
        private string _waveFormat = "WAVE {0}/{1}";

        /// <summary>
        /// Shown only before a boss wave.
        /// </summary>
        [SerializeField]
        private GameObject[] _bossTargets;

        private Coroutine _fade;
        private Action<bool> _pendingCallback;

        /// <summary>
        /// The object is activated first, so the fade runs even when the screen starts hidden.
        /// </summary>
        public void Enter(BattleWave wave, Action<bool> callback)
        {
            gameObject.SetActive(true);

            if (_waveText != null && wave != null)
            {
                _waveText.text = string.Format(_waveFormat, wave.waveNumber, wave.waveCount);
            }
            if (_bossTargets != null)
            {
                for (int i = 0; i < _bossTargets.Length; i++)
                {
                    if (_bossTargets[i] != null)
                    {
                        _bossTargets[i].SetActive(wave != null && wave.isBossWave);
                    }
                }
            }

            StartFade(1, _enterDuration, callback, false);
        }

        /// <summary>
        /// The object is deactivated after the callback.
        /// </summary>
        public void Exit(Action<bool> callback)
        {
            // Already hidden: nothing to fade.
            if (!gameObject.activeInHierarchy)
            {
                if (callback != null)
                {
                    callback(true);
                }
                return;
            }

            StartFade(0, _exitDuration, callback, true);
        }

        private void OnDisable()
        {
            // Disabling stops the fade's coroutine, so its caller is told here.
            _fade = null;
            EndFade(false);
        }

        private void StartFade(float targetAlpha, float duration, Action<bool> callback, bool hideAtEnd)
        {
            if (_fade != null)
            {
                StopCoroutine(_fade);
                _fade = null;
                EndFade(false);
            }
            _pendingCallback = callback;
            _fade = StartCoroutine(Fade(targetAlpha, duration, hideAtEnd));
        }

        private void EndFade(bool completed)
        {
            Action<bool> callback = _pendingCallback;
            _pendingCallback = null;
            if (callback != null)
            {
                callback(completed);
            }
        }

        private IEnumerator Fade(float targetAlpha, float duration, bool hideAtEnd)
        {
            if (_canvasGroup != null)
            {
                float startAlpha = _canvasGroup.alpha;
                float elapsed = 0;
                while (elapsed < duration)
                {
                    _canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, elapsed / duration);
                    yield return null;
                    elapsed += Time.deltaTime;
                }
                _canvasGroup.alpha = targetAlpha;
            }

            _fade = null;
            EndFade(true);

            if (hideAtEnd)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
