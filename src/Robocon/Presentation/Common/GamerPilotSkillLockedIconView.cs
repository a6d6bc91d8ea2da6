/*
 * Marks a skill icon Image as locked by assigning a locked material whenever the current gamer has
 * not unlocked the skill.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSkillLockedIconView : BaseGamerPilotSkillView<Image> {

		[SerializeField]
		private Material _lockedMaterial;

		protected override void OnAllChecked(GamerPilotSkillModel skillModel) {
			Gamer me = SuperNovaModelManager.Instance.Get<Gamer>();

		    GamerPilotSkill gameSkill = skillModel.GamerPilotSkill;

		    bool unlocked = me.IsPilotSkillUnlocked(gameSkill);

		    // Assigning null returns the Image to its default material.
		    this._uiComponent.material = unlocked? null: this._lockedMaterial;
		}
	}
}
