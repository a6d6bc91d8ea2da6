/*
 * Switches a target object on or off by the offer's old price. An old price above zero hides it;
 * zero or less shows it.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaOfferOldPriceTargetView : BaseGachaOfferView
	{
		[SerializeField]
		private GameObject _target;

		protected override void OnAllChecked(GachaOfferModel model)
		{
			ThriftMasterData.GachaOffer gachaOffer = model.GachaOffer;
			if (gachaOffer.OldPrice > 0)
			{
				GameObjectUtility.SetActive(this._target, false);
			}
			else
			{
				GameObjectUtility.SetActive(this._target, true);
			}
		}
	}
}
