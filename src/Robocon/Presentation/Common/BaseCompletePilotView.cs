/*
 * Generic counterpart bound to a UI component type V. It likewise rejects empty complete-pilot
 * models after the base check.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
	public abstract class BaseCompletePilotView<V> : SingleEventView<V, CompletePilotModel> where V : UnityEngine.EventSystems.UIBehaviour
	{
		protected override bool CheckModel(CompletePilotModel model) {
		    return (base.CheckModel(model) && !model.IsEmpty);
		}
	}
}
