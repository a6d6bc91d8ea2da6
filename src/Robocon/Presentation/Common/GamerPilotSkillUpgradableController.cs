/*
 * Enables interaction when the skill could be upgraded ignoring cash, but only while this object
 * is itself active.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSkillUpgradableController : EnableInteractiveController<GamerPilotSkillModel> {
		protected override bool IsConditionMet(GamerPilotSkillModel model) {

		    // activeSelf checks only this object's own flag; an inactive object always fails the
		    // condition.
		    if (!this.gameObject.activeSelf) {
			return false;
		    }

		    Gamer me = SuperNovaModelManager.Instance.Get<Gamer>();

		    return (model != null && model.GamerPilotSkill != null && me.IsPilotSkillUpgradableIgnoreCash(model.GamerPilotSkill));
		}
	}
}
