/*
 * Writes an offer's price into a Text. A price above zero uses _format; zero or less uses
 * _freeFormat.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaOfferPriceView : BaseGachaOfferView<Text>
	{
		[SerializeField]
		private string _format;

		[SerializeField]
		private string _freeFormat;

		protected override void OnAllChecked(GachaOfferModel model)
		{
			ThriftMasterData.GachaOffer gachaOffer = model.GachaOffer;
			if (gachaOffer.Price > 0)
			{
				this._uiComponent.text = string.Format(this._format, model.GachaOffer.Price);
			}
			else
			{
				// The free format still receives the price as argument 0, so it may print it or
				// leave it out.
				this._uiComponent.text = string.Format(this._freeFormat, model.GachaOffer.Price);
			}
		}
	}
}
