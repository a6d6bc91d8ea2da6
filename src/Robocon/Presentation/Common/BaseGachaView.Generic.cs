/*
 * Base for gacha views bound to a UI component of type V. A model is accepted only when it holds a
 * gacha.
 */
using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
	public abstract class BaseGachaView<V> : SingleEventView<V, GachaModel> where V : UIBehaviour
	{
		protected override bool CheckModel(GachaModel model)
		{
			return base.CheckModel(model) && model.Gacha != null;
		}
	}
}
