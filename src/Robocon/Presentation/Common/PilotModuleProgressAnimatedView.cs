/*
 * Animates a slider from the module count held before the latest gacha result to the current
 * count, against the modules needed for the pilot's next grade. OnAllChecked sets the slider
 * maximum and the two end points; OnEnable resets the bar color and runs a LerpOverTimeController
 * coroutine whose ticks move the slider and switch the bar to the ready color once it reaches the
 * maximum.
 */
using BridaFen.Common;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view that displays the progress between current amount of module and amount needed to unlock the next grade
    /// </summary>
    public class PilotModuleProgressAnimatedView : BasePilotModuleView<Slider>
    {
        [SerializeField]
        private float TRANSITIONS_DURATION_SECS = 1.5f; //Default value
        [SerializeField]
        private Color UPGRADE_NOT_READY_COLOR = new Color(9f, 195f, 158f);//Default value
        [SerializeField]
        private Color UPGRADE_READY_COLOR = Color.green;//Default value
        [SerializeField]
        private Image barImage;
        /// <summary>
        /// Optional; without it or its result, the slider jumps straight to the current count and
        /// no animation range is built.
        /// </summary>
        [SerializeField]
        private ServerGachaResultModel serverGachaResultModel;
        private int progressStartValue;
        private int progressEndValue;
        private LerpOverTimeController _lerp;

        protected override void OnAllChecked(PilotModuleModel model)
        {
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            _uiComponent.maxValue = gamer.GetModuleCountForNextPilotGrade(model.PilotModule.FamilyId);
            if (model.PilotModule != null) { 
                if (serverGachaResultModel != null && serverGachaResultModel.Result != null)
                {
                    // 18 owned after a 4-module result animates from 14 to 18.
                    progressStartValue = model.PilotModule.UserCount - serverGachaResultModel.Result.Quantity;
                    progressEndValue = model.PilotModule.UserCount;
                } else
                {
                    // Start equals end, so the later lerp leaves the value where it is set here.
                    _uiComponent.value = model.PilotModule.UserCount;
                    progressStartValue = model.PilotModule.UserCount;
                    progressEndValue = model.PilotModule.UserCount;
                }
            }
            else
            {
                _uiComponent.maxValue = 1;
                _uiComponent.value = 1;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Reset on every enable, so a bar that turned ready on an earlier showing starts out
            // not-ready again.
            barImage.color = UPGRADE_NOT_READY_COLOR;
            _lerp = new LerpOverTimeController(TRANSITIONS_DURATION_SECS, progressStartValue, progressEndValue, OnLerp, OnLerpComplete);
            StartCoroutine(_lerp.Start());
        }

        private void OnLerp(float startValue, float currentValue, float finalValue) {
            _uiComponent.value = currentValue;
            // Compared after assignment, since a Slider clamps its value to maxValue; within a run
            // the color only changes toward ready.
            if (_uiComponent.value >= _uiComponent.maxValue) {
                barImage.color = UPGRADE_READY_COLOR;
            }
        }

        private void OnLerpComplete(float startValue, float currentValue, float finalValue)
        {
            // Snaps to the exact end point once the coroutine finishes.
            _uiComponent.value = finalValue;
        }
    }
}
