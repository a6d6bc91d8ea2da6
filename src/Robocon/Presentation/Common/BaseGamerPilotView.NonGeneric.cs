/*
 * Base for gamer-pilot views. A model passes only when both it and its GamerPilot are non-null;
 * the base check is bypassed.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
	public abstract class BaseGamerPilotView : SingleEventView<GamerPilotModel>	{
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
