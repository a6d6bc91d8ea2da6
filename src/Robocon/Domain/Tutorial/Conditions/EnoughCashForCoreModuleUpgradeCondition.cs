/*
 * Passes when the GamerRobotModel on screen has a next robot version and the loaded gamer's cash
 * covers its cost. The comparison is inclusive, e.g. cash 500 against cost 500 passes.
 */
namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	using BridaFen.Robocon.Presentation.Common;
	using BridaFen.Common;
	using BridaFen.Robocon.Domain.Model;
	using ThriftMasterData;

	public class EnoughCashForCoreModuleUpgradeCondition : BaseTutorialCondition<GamerRobotModel>
	{
		public override ConditionType Type
		{
			get { return ConditionType.EnoughCashForCoreModuleUpgrade; }
		}

		public EnoughCashForCoreModuleUpgradeCondition(TutorialCondition model)
		{
			this.SetModel(model);
		}

		public override bool IsConditionMet()
		{
			if(!GetObject())
				return false;

			if(_object.IsEmpty)
				return false;

			// A null next version fails the check before the gamer is looked up.
			if(_object.Robot.NextVersion == null)
				return false;

			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if(gamer == null)
				return false;

			return gamer.Cash >= _object.Robot.NextVersion.Cost;
		}
	}
}
