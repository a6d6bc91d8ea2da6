/*
 * Tutorial check that the gamer's Credits are at least a quantity parsed from Param.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using BridaFen.Common;
	using Domain.Model;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughCreditsCondition : BaseTutorialCondition {
		private int _quantity;

		public EnoughCreditsCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			// This line is skipped for an empty Param, leaving _quantity at 0, so the check then
			// passes for any credit balance of 0 or more.
			_quantity = ConvertToInt(_model.Param);
		}	

		public override ConditionType Type {
			get { return ConditionType.EnoughCredits; }
		}

		public override bool isConditionMet() {
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			return gamer.Credits >= _quantity;
		}
	}
}
