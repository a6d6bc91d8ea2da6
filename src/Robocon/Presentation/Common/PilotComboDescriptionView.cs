/*
 * Shows the pilot's combo description upper-cased, or empty text when the description is null.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotComboDescriptionView : BasePilotView<Text>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            _uiComponent.text = model.Pilot.ComboDesc == null ? string.Empty : model.Pilot.ComboDesc.ToUpper();
        }
    }
}
