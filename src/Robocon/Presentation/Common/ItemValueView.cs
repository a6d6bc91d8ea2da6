/*
 * Writes an item's Value into a Text component through a format string set in the Inspector, with
 * the value as {0}.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
    public class ItemValueView : BaseItemView<Text> {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(ItemModel model) {
            _uiComponent.text = string.Format (_format, model.Item.Value);
        }
    }
}
