/*
 * Enables interaction only when the model holds a skill that the current gamer has unlocked.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSkillUnlockedController : EnableInteractiveController<GamerPilotSkillModel> {
		protected override bool IsConditionMet(GamerPilotSkillModel model) {
			Gamer me = SuperNovaModelManager.Instance.Get<Gamer>();

		    return (model != null && model.GamerPilotSkill != null && me.IsPilotSkillUnlocked(model.GamerPilotSkill));
		}
	}
}
