/*
 * Shows the offer's name in upper case, or a placeholder when it is null or empty.
 */
using System;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaOfferNameView : BaseGachaOfferView<Text>
	{
		protected override void OnAllChecked(GachaOfferModel model)
		{
			if (string.IsNullOrEmpty(model.GachaOffer.Name))
			{
				this._uiComponent.text = "[NO NAME]";
				return;
			}
			this._uiComponent.text = model.GachaOffer.Name.ToUpper();
		}
	}
}
