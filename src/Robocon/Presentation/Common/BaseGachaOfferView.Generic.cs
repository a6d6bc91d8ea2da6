/*
 * Base for gacha offer views bound to a UI component of type V. A model is accepted only when it
 * also holds an offer.
 */
using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseGachaOfferView<V> : SingleEventView<V, GachaOfferModel> where V : UIBehaviour
	{
		protected override bool CheckModel(GachaOfferModel model)
		{
			return base.CheckModel(model) && model.GachaOffer != null;
		}
	}
}
