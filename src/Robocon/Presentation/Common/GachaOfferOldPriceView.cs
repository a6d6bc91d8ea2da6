/*
 * Writes the offer's old price into a Text through the serialized format, as argument 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaOfferOldPriceView : BaseGachaOfferView<Text>
	{
		[SerializeField]
		private string _format;

		protected override void OnAllChecked(GachaOfferModel model)
		{
			this._uiComponent.text = string.Format(this._format, model.GachaOffer.OldPrice);
		}
	}
}
