/*
 * Shows an item's name in upper case on the Text component the base view supplies.
 */
using BridaFen.MVP.Common;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
    public class ItemNameView : BaseItemView<Text> {
        protected override void OnAllChecked(ItemModel model) {
            _uiComponent.text = model.Item.Name.ToUpper ();
        }
    }
}
