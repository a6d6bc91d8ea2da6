/*
 * Passes when the GamerRobotModel found in the current popup or scene is non-empty and its robot
 * reports it is ready for a core upgrade. A missing component or an empty model fails.
 */
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	public class CoreModuleUpdateReadyCondition : BaseTutorialCondition<GamerRobotModel>
	{
		public override ConditionType Type
		{
			get { return ConditionType.CoreModuleUpgradeReady; }
		}

		public CoreModuleUpdateReadyCondition(TutorialCondition model)
		{
			this.SetModel(model);
		}

		public override bool IsConditionMet()
		{
			if(!GetObject())
				return false;

			if(_object.IsEmpty)
				return false;

			return _object.Robot.IsReadyForCoreUpgrade;
		}
	}
}
