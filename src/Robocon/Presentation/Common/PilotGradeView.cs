/*
 * Shows the pilot's grade through an editor-set format string whose default "{0}" prints the grade
 * alone.
 */
using UnityEngine;
using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotGradeView : BasePilotView<Text>
    {
        [SerializeField]
        private string _format = "{0}";

        protected override void OnAllChecked(PilotModel model)
        {
            _uiComponent.text = string.Format(_format, model.Pilot.Grade);
        }
    }
}
