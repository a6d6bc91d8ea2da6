/*
 * Base for gamer item views bound to a UI component of type V. A model is accepted only when it
 * holds an item.
 */
using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseGamerItemView<V> : SingleEventView<V, GamerItemModel> where V : UIBehaviour
	{
		protected override bool CheckModel(GamerItemModel model)
		{
			return base.CheckModel(model) && model.Item != null;
		}
	}
}
