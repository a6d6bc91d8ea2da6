using System;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotModuleNameView : BasePilotModuleView<Text>
    {
        protected override void OnAllChecked(PilotModuleModel model)
        {
            _uiComponent.text = model.PilotModule.Name.ToUpper();
        }
    }
}
