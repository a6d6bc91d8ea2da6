/*
 * Generic version bound to a UI component type V. It accepts a skill model only when the model and
 * its GamerPilotSkill exist, without calling the base check.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
    public abstract class BaseGamerPilotSkillView<V> : SingleEventView<V, GamerPilotSkillModel> where V : UnityEngine.EventSystems.UIBehaviour {
	protected override bool CheckModel(GamerPilotSkillModel model) {
	    if(model == null) {
		return false;
	    }

	    if(model.GamerPilotSkill == null) {
		return false;
	    }

	    return true;
	}
    }
}
