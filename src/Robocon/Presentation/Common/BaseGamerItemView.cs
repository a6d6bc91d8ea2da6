/*
 * Non-generic counterpart that also rejects a model whose gamer item is null.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseGamerItemView : SingleEventView<GamerItemModel>
	{
		protected override bool CheckModel(GamerItemModel model)
		{
			return base.CheckModel(model) && model.Item != null;
		}
	}
}
