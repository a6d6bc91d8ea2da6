/*
 * Event model for one gamer pilot that also feeds linked child models. SetModel stores the pilot,
 * pushes its master pilot (or null) into the optional pilot model, and fills each skill model from
 * the pilot's skill dictionary. Only then does it raise its own event, so child models are already
 * updated when it fires.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotModel : MonoEventModel<GamerPilotModel> {
		[SerializeField]
		private PilotModel _pilotModel;

		[SerializeField]
		private GamerPilotSkillModel[] _skillModels;

		private GamerPilot _gamerPilot;

		public override bool IsEmpty {
		get { return (this._gamerPilot == null); }
		}

		public GamerPilot GamerPilot{ 
			get{ return _gamerPilot; }
		}

		public void SetModel(GamerPilot gamerPilot) {
			this._gamerPilot = gamerPilot;

			if (this._pilotModel != null) {
				this._pilotModel.SetModel(gamerPilot == null ? null : gamerPilot.MasterPilot);
			}

			UpdateSkillModels(this._gamerPilot);

			RaiseEvent (this);
		}

		private void UpdateSkillModels(GamerPilot gamerPilot) {
			if (_skillModels == null) {
				return;
			}

			for (int i = 0; i < _skillModels.Length; i++) {
				GamerPilotSkillModel model = _skillModels [i];
				// Null array entries are skipped but still use up their slot number, so slots stay
				// aligned with array indices.
				if (model == null) {
					continue;
				}

				// Skill keys are one-based strings: index 0 reads slot "1", index 2 reads slot
				// "3".
				string slot = (i + 1).ToString();
				GamerPilotSkill skill;
				// When a slot is missing, or the pilot is null, that skill model is cleared
				// with null.
				if (gamerPilot != null && gamerPilot.Skills != null && gamerPilot.Skills.ContainsKey(slot)) {
					skill = gamerPilot.Skills [slot];
					model.SetModel (skill);
				} else {
					model.SetModel (null);
				}
			}
		}
	}
}
