/*
 * Abstract text view that shows one pilot stat, supplied by a subclass through GetStatValue, as a
 * signed whole percentage, and optionally tints the text by the stat's sign.
 */
using System;
using UnityEngine;
using BridaFen.MVP.Common;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Base view that represents one of a pilot's stat boosts.
    /// </summary>
    public abstract class BasePilotStatBoostView : BasePilotView<Text>
    {
        #region UNITY_EDITOR_SETTINGS

        [SerializeField]
        private bool _enableValueColorChange;
        [SerializeField]
        private Color _positiveColor;
        [SerializeField]
        private Color _neutralColor;
        [SerializeField]
        private Color _negativeColor;

        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotModel model)
        {
            // The magnitude is scaled by 100 and truncated, so -0.157 gives 15 and displays as
            // "-15%".
            var statValue = GetStatValue(model);

            // Convert to percentage.
            var displayValue = (int)(Math.Abs(statValue) * 100);
            // Zero counts as positive here, so it shows "+0%", while the color step below treats
            // zero as neutral.
            var plusOrMinus = statValue >= 0 ? "+" : "-";

            _uiComponent.text = string.Format("{0}{1}%", plusOrMinus, displayValue);

            if (_enableValueColorChange)
            {
                Color color = statValue > 0 ? _positiveColor : statValue < 0 ? _negativeColor : _neutralColor;
                _uiComponent.color = color;
            }
        }

        /// <summary>
        /// The value is read as a fraction: 0.25 displays as "+25%".
        /// </summary>
        protected abstract double GetStatValue(PilotModel model);
    }
}
