/*
 * Rebuilds a list of offer entries whenever the server gacha model changes. It clears the
 * instantiator's content, creates one prefab instance per offer, and passes each offer to the
 * ServerGachaOfferModel that ComponentUtility finds in that instance.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using System.Collections.Generic;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaGachaOfferInstantiator : MonoEventController<ServerGachaModel>
	{
		[SerializeField]
		private PrefabInstantiator _instantiator;

		protected override void OnModelUpdate(ServerGachaModel model)
		{
			if (model == null)
			{
				return;
			}
			if (model.Gacha == null)
			{
				return;
			}
			// Clearing first keeps entries from an earlier gacha from piling up under the same
			// parent.
			this._instantiator.ClearContent();
			ServerGachaOffer[] list = model.Gacha.GachaOffers;
			foreach (ServerGachaOffer offer in list)
			{
				this.InstantiateOffer(offer);
			}
		}

		private void InstantiateOffer(ServerGachaOffer offer)
		{
			// A null offer creates no instance, so the list can hold fewer entries than the array
			// has elements.
			if (offer == null)
			{
				return;
			}
			GameObject gameObject = this._instantiator.InstantiateResource();
			if (gameObject == null)
			{
				return;
			}
			ServerGachaOfferModel model = ComponentUtility.FindComponentBottom<ServerGachaOfferModel>(gameObject, true);
			if (model != null)
			{
				model.SetModel(offer);
			}
		}
	}
}
