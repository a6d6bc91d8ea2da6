/*
 * Non-generic counterpart that also rejects a model whose gacha offer is null.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseGachaOfferView : SingleEventView<GachaOfferModel>
	{
		protected override bool CheckModel(GachaOfferModel model)
		{
			return base.CheckModel(model) && model.GachaOffer != null;
		}
	}
}
