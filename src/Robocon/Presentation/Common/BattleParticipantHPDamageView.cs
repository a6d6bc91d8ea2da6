/*
 * Keeps a shadow image's fill in step with an HP slider's normalized value and fires an animator
 * trigger whenever that value drops. Start copies the slider's current value and registers the
 * listener, and OnDestroy clears every script-added listener on the slider.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantHPDamageView : MonoBehaviour
    {
        [SerializeField]
        private Image _hpShadow;

        [SerializeField]
        private Slider _hpSlider;

        [SerializeField]
        Animator _animationController;

        [SerializeField]
        string _animationControllerTrigger = "PlayDamageAnim";

        public void Start()
        {
            _hpShadow.fillAmount = _hpSlider.normalizedValue;
            _hpSlider.onValueChanged.AddListener(OnMeterValueChanged);
        }

        public void OnDestroy()
        {
            _hpSlider.onValueChanged.RemoveAllListeners();
        }

        public void OnMeterValueChanged(float arg)
        {
            var shadowValue = _hpShadow.fillAmount;
            // The event argument is ignored and normalizedValue is used, because fillAmount runs
            // from 0 to 1; for example, a slider value of 150 out of 200 gives 0.75.
            var newValue = _hpSlider.normalizedValue;
            if (newValue < shadowValue)
            {
                _hpShadow.fillAmount = newValue;
                if (_animationController != null)
                {
                    _animationController.SetTrigger(_animationControllerTrigger);
                }
            }
            else
            {
                _hpShadow.fillAmount = newValue;
            }
        }

    }
}
