/*
 * Shows a pilot's skill phrase in a Text component, driven by two models: the complete pilot and
 * its pilot skill. Each model has its own check.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
	public class CompletePilotSkillPhraseView : DualEventView<Text, CompletePilotModel, PilotSkillModel> {
		[SerializeField]
		private string _unknownPilotPhrase = "...";

		protected override bool CheckModel(CompletePilotModel model) {
		    return (base.CheckModel(model) && !model.IsEmpty);
		}

		/// <summary>
		/// The skill model must also carry a PilotSkill, because the phrase is read from it.
		/// </summary>
		protected override bool CheckModel(PilotSkillModel model) {
		    if (!base.CheckModel(model)) {
			return false;
		    }
		    if(model.PilotSkill == null) {
			return false;
		    }
		    return true;
		}
	
		protected override void OnAllChecked(CompletePilotModel pilotModel, PilotSkillModel skillModel) {
		    // An unknown pilot shows the upper-cased placeholder even when a skill model is
		    // present. Otherwise the skill's phrase is upper-cased.
		    if (pilotModel.Pilot.IsUnknown) {
			this._uiComponent.text = this._unknownPilotPhrase.ToUpper();
		    } else {
			this._uiComponent.text = skillModel.PilotSkill.PilotPhrase.ToUpper();
		    }
		}
	}
}
