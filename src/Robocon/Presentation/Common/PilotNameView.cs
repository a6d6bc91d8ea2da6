using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Updates a Text component to display the name of the attached pilot when it updates.
    /// </summary>
    public class PilotNameView : BasePilotView<Text>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            // Names are shown in upper case.
            _uiComponent.text = model.Pilot.Name.ToUpper();
        }
    }
}
