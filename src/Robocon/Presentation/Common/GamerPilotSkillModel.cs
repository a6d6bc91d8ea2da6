/*
 * Event model for one gamer pilot skill that fans the skill out to three optional child models:
 * the base skill with its level, the current level, and the next level. SetModel stores the skill,
 * updates each assigned child and then raises its own event. A null skill clears every child.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
	public class GamerPilotSkillModel : MonoEventModel<GamerPilotSkillModel> {
		[SerializeField]
		private PilotSkillModel _skillModel;

		[SerializeField]
		private SkillLevelModel _skillLevelModel;

		[SerializeField]
		private SkillLevelModel _nextSkillLevelModel;

		private GamerPilotSkill _model;

		public void SetModel(GamerPilotSkill gamerPilotSkill) {
		    this._model = gamerPilotSkill;

		    SkillLevel skillLevel = !this.IsEmpty ? this._model.SkillLevel : null;

		    if (this._skillModel != null) {
				PilotSkill pilotSkill = !this.IsEmpty ? this._model.PilotSkill : null;
				// Level falls back to 0 when there is no skill level, so a null skill gives the
				// child (null, 0).
				int level = (skillLevel == null) ? 0 : skillLevel.Level; 
				this._skillModel.SetModel(!this.IsEmpty ? pilotSkill : null, level);
		    }
		    if (this._skillLevelModel != null) {
			this._skillLevelModel.SetModel(!this.IsEmpty ? skillLevel : null);
		    }
		    if (this._nextSkillLevelModel != null) {
			this._nextSkillLevelModel.SetModel(!this.IsEmpty ? this._model.NextSkillLevel : null);
		    }

		    this.RaiseEvent(this);
		}

		public override bool IsEmpty {
		    get {
			return (this._model == null);
		    }
		}

		public GamerPilotSkill GamerPilotSkill {
		    get {
				return this._model;
		    }
		}
	}
}
