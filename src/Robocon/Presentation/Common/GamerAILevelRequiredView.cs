/*
 * Fills the Text by applying _format to the fixed value 99. When controlTarget is set, it also
 * shows _target only while the AI model has master data. OnModelNotChecked does nothing to the
 * text and only hides the target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerAILevelRequiredView : BaseGamerAIView<Text>
    {
        [SerializeField]
        private string _format;

        /// <summary>
        /// When false, neither hook touches _target, whatever the model state.
        /// </summary>
        [SerializeField]
        private bool controlTarget;
        [SerializeField]
        private GameObject _target;

        [SerializeField]
        private Color _enabledColor;
        [SerializeField]
        private Color _disabledColor;
        [SerializeField]
        private Image _colorTarget;

        protected override void OnAllChecked(AIModel model)
        {
            if (controlTarget)
            {
                // A null AIMasterModel hides the target and non-null shows it, so the target
                // follows the model on every check.
                if (model.AIMasterModel == null)
                {
                    UpdateTarget(false);
                }
                else
                {
                    UpdateTarget(true);
                }
            }

            _uiComponent.text = string.Format(_format, 99);
            // The colour step runs only when an Image has been assigned.
            if (_colorTarget != null) // in other words, if it's used
            {
                UpdateColor(model);
            }
        }

        protected override void OnModelNotChecked(AIModel model)
        {
            if (controlTarget)
            {
                UpdateTarget(false);
            }
        }

        /// <summary>
        /// A null _target makes this a no-op, so controlTarget can be enabled without assigning a
        /// target.
        /// </summary>
        private void UpdateTarget(bool active)
        {
            if (_target == null)
            {
                return;
            }

            _target.SetActive(active);
        }

        private void UpdateColor(AIModel model)
        {
            if (_enabledColor == Color.clear || _disabledColor == Color.clear)
            {
                return;
            }

            if (model.AIMasterModel == null)
            {
                return;
            }
        }
    }
}
