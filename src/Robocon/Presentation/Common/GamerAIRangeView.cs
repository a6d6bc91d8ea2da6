/*
 * Writes the AI master model's range, upper-cased, into the Text once the base view's checks pass.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerAIRangeView : BaseGamerAIView<Text>
    {
        protected override void OnAllChecked(AIModel model)
        {
            _uiComponent.text = model.AIMasterModel.Range.ToUpper();
        }
    }
}
