/*
 * Base for complete-pilot views. A model passes only when the base check passes and the model is
 * not empty.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
	public abstract class BaseCompletePilotView : SingleEventView<CompletePilotModel>
	{
		protected override bool CheckModel(CompletePilotModel model) {
		    return (base.CheckModel(model) && !model.IsEmpty);
		}
	}
}
