using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A bar with two sliders on one scale: the current value and the value projected after the
    /// chosen action, for example a team's health now and after an attack.
    /// </summary>
    public class ProjectedSliderView : MonoBehaviour
    {
        [SerializeField]
        private Slider _currentSlider;

        [SerializeField]
        private Slider _projectedSlider;

        private float _maxValue;
        private float _currentValue;
        private float _projectedValue;

        /// <summary>
        /// The top of both sliders.
        /// </summary>
        public float MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
                if (_currentSlider != null)
                {
                    _currentSlider.maxValue = value;
                }
                if (_projectedSlider != null)
                {
                    _projectedSlider.maxValue = value;
                }
                // The sliders clamp to their range, so the values are set again on the new scale.
                UpdateSliders();
            }
        }

        public float CurrentValue
        {
            get
            {
                return _currentValue;
            }
            set
            {
                _currentValue = value;
                UpdateSliders();
            }
        }

        public float ProjectedValue
        {
            get
            {
                return _projectedValue;
            }
            set
            {
                _projectedValue = value;
                UpdateSliders();
            }
        }

        private void UpdateSliders()
        {
            if (_currentSlider != null)
            {
                _currentSlider.value = _currentValue;
            }
            if (_projectedSlider != null)
            {
                _projectedSlider.value = _projectedValue;
            }
        }
    }
}
