/*
 * Shows the pilot's NextGradeCost as plain text in a Text component.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotUpgradeCostView : BasePilotView<Text>
    {
        protected override void OnAllChecked(PilotModel model)
        {
            _uiComponent.text = model.Pilot.NextGradeCost.ToString();
        }
    }
}
