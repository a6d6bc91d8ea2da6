/*
 * Shows the name of the pilot's organization in upper case in a Text component.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotOrganizationNameView : BasePilotView<Text>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            _uiComponent.text = model.Pilot.Organization.Name.ToUpper();
        }
    }
}
