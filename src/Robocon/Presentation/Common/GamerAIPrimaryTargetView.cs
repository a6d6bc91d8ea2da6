/*
 * Writes the AI master model's primary target, upper-cased, into the Text once the base view's
 * checks pass.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerAIPrimaryTargetView : BaseGamerAIView<Text>
    {
        protected override void OnAllChecked(AIModel model)
        {
            _uiComponent.text = model.AIMasterModel.PrimaryTarget.ToUpper();
        }
    }
}
