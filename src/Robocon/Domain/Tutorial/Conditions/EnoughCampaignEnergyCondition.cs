/*
 * Passes when the loaded gamer's calculated campaign energy is at least the integer in Param. A
 * missing gamer or missing stats fails.
 */
namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	using BridaFen.Common;
	using ThriftMasterData;
	using BridaFen.Robocon.Domain.Model;

	public class EnoughCampaignEnergyCondition : BaseTutorialCondition
	{
		private int _quantity;

		public EnoughCampaignEnergyCondition(TutorialCondition model)
		{
			this.SetModel(model);

			if (model == null)
				return;

			if (string.IsNullOrEmpty(_model.Param))
				return;

			// A non-numeric or empty Param leaves the threshold at 0, which any energy of 0 or
			// more meets.
			_quantity = ConvertToInt(_model.Param);
		}

		public override ConditionType Type
		{
			get
			{
				return ConditionType.EnoughCampaignEnergy;
			}
		}

		public override bool IsConditionMet()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if (gamer == null)
				return false;

			if (gamer.Stats == null)
				return false;

			return gamer.Stats.CalculatedCampaignEnergy >= _quantity;
		}
	}
}
