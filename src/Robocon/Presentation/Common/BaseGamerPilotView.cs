/*
 * Generic variant bound to a UI component V. A gamer-pilot model passes only when the model and
 * its GamerPilot are non-null; the base check is skipped.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
	public abstract class BaseGamerPilotView<V> : SingleEventView<V, GamerPilotModel> where V : UnityEngine.EventSystems.UIBehaviour	{
	    protected override bool CheckModel(GamerPilotModel model) {
		if(model == null) {
		    return false;
		}
        
		if(model.GamerPilot == null) {
		    return false;
		}
        
		return true;
	    }
	}
}
