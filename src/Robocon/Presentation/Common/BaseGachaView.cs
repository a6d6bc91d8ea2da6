/*
 * Non-generic counterpart that also rejects a model whose gacha is null.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseGachaView : SingleEventView<GachaModel>
	{
		protected override bool CheckModel(GachaModel model)
		{
			return base.CheckModel(model) && model.Gacha != null;
		}
	}
}
