/*
 * Holds a gacha offer and passes the offer's currency item on to a child item model. The child is
 * updated before the event is raised, and a null offer clears the currency too.
 */
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaOfferModel : MonoEventModel<GachaOfferModel>
	{
		[SerializeField]
		private ItemModel _currency;

		private GachaOffer _model;

		public GachaOffer GachaOffer
		{
			get
			{
				return this._model;
			}
		}

		/// <summary>
		/// Offer views check IsEmpty through the base check before they read GachaOffer.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				return this._model == null;
			}
		}

		public void SetModel(GachaOffer offer)
		{
			if (offer == null)
			{
				this._model = null;
				this.UpdateCurrency(null);
				base.RaiseEvent(this);
				return;
			}
			this._model = offer;
			this.UpdateCurrency(this._model.Currency);
			base.RaiseEvent(this);
		}

		private void UpdateCurrency(Item currency)
		{
			if (this._currency == null)
			{
				return;
			}
			this._currency.SetModel(currency);
		}
	}
}
