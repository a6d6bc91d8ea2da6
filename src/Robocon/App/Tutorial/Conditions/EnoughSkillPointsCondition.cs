/*
 * Tutorial check that the gamer's calculated skill points have reached a quantity parsed from
 * Param.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using BridaFen.Common;
	using Domain.Model;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughSkillPointsCondition : BaseTutorialCondition {
		private int _quantity;

		public EnoughSkillPointsCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			// An empty Param skips this line, leaving _quantity at 0.
			_quantity = ConvertToInt(_model.Param);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughSkillPoints; }
		}

		public override bool isConditionMet() {
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}
			// Without stats there are no points to compare, so the check fails.
			if (gamer.Stats == null) {
				return false;
			}

			return gamer.Stats.CalculatedSkillPoints >= _quantity;
		}
	}
}
