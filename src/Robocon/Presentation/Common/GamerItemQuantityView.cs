/*
 * Shows the gamer's quantity of an item through the format, and shows a quantity of 0 when the
 * model fails its check.
 */
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GamerItemQuantityView : BaseGamerItemView<Text>
	{
		[UnityEngine.SerializeField]
		private string _format;

		protected override void OnAllChecked(GamerItemModel model)
		{
			this._uiComponent.text = string.Format(this._format, model.Item.Quantity);
		}

		protected override void OnModelNotChecked(GamerItemModel model)
		{
			this._uiComponent.text = string.Format(this._format, 0);
		}
	}
}
