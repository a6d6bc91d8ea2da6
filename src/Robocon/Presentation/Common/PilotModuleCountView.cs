using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view that displays the required module count for the second part of the grade pilot dialog
    /// </summary>
    public class PilotModuleCountView : BasePilotModuleView<Text>
    {
        #region UNITY_EDITOR_SETTINGS
        [SerializeField]
        protected string _format = "{0}"; //Default value
        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotModuleModel model)
        {
            // Shows UserCount, which is -1 when there is no module.
            _uiComponent.text = string.Format(_format, model.UserCount);
        }

        /// <summary>
        /// An empty model shows 0.
        /// </summary>
        protected override void OnModelNotChecked(PilotModuleModel model)
        {
            _uiComponent.text = string.Format(_format, 0);
        }
    }
}
