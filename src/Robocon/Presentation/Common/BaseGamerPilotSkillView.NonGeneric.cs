/*
 * Base for gamer-pilot-skill views. A model passes only when both it and its GamerPilotSkill are
 * non-null; the base CheckModel is not called.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
    public abstract class BaseGamerPilotSkillView : SingleEventView<GamerPilotSkillModel> {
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
