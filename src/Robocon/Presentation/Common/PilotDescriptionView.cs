/*
 * Shows the pilot's description text in upper case as the Text's content.
 */
using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotDescriptionView : BasePilotView<Text>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            _uiComponent.text = model.Pilot.Description.ToUpper();
        }
    }
}
