/*
 * Tutorial check that the gamer's calculated campaign energy has reached a quantity taken from
 * Param.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Common;
	using Domain.Model;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughCampaignEnergyCondition : BaseTutorialCondition {
		private int _quantity;

		public EnoughCampaignEnergyCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			// With an empty Param this line is skipped and _quantity stays 0, so any gamer with
			// stats and energy of 0 or more passes.
			_quantity = ConvertToInt(_model.Param);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughCampaignEnergy; }
		}

		public override bool isConditionMet() {
			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}
			if (gamer.Stats == null) {
				return false;
			}

			return gamer.Stats.CalculatedCampaignEnergy >= _quantity;
		}
	}
}
