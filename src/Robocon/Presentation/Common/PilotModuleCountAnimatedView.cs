/*
 * Counts a label up from the module total before the latest gacha result to the current total each
 * time the object is enabled. OnAllChecked only records the two end points; OnEnable runs a
 * LerpOverTimeController coroutine that writes rounded-up values and then the exact final value.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view that displays the required module count for the first part of the grade pilot dialog
    /// </summary>
    public class PilotModuleCountAnimatedView : BasePilotModuleView<Text>
    {
        /// <summary>
        /// Public so the inspector can set it; read only when OnEnable builds the lerp.
        /// </summary>
        public float TRANSITIONS_DURATION_SECS = 1.5f; //Default value
        private int progressStartValue;
        private int progressEndValue;
        [SerializeField]
        private ServerGachaResultModel serverGachaResultModel;
        private LerpOverTimeController _lerp;

        protected override void OnAllChecked(PilotModuleModel model)
        {
            // Start is the current count minus the quantity just received: 12 owned after
            // receiving 5 animates from 7 to 12.
            progressStartValue = model.UserCount - serverGachaResultModel.Result.Quantity;
            progressEndValue = model.UserCount;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Uses whatever end points OnAllChecked last stored; before any model arrives both are
            // zero.
            _lerp = new LerpOverTimeController(TRANSITIONS_DURATION_SECS, progressStartValue, progressEndValue, OnLerp, OnLerpComplete);
            StartCoroutine(_lerp.Start());
        }

        private void OnLerp(float startValue, float currentValue, float finalValue)
        {
            // Ceiling shows 8 for 7.2.
            _uiComponent.text = Mathf.Ceil(currentValue).ToString();
        }

        private void OnLerpComplete(float startValue, float currentValue, float finalValue)
        {
            _uiComponent.text = finalValue.ToString();
        }
    }
}
