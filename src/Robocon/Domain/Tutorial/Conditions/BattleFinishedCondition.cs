/*
 * Passes only while the BattleService singleton reports its current state as Finished. The model
 * is stored but its Param is not read, so no configuration affects the check.
 */
namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	using UnityEngine;
	using BridaFen.Common.Singleton;
	using BridaFen.Robocon.App.Services;
	using ThriftMasterData;

	public class BattleFinishedCondition : BaseTutorialCondition
	{
		public override ConditionType Type
		{
			get { return ConditionType.BattleFinished; }
		}

		public BattleFinishedCondition(TutorialCondition model)
		{
			this.SetModel(model);
		}

		public override bool IsConditionMet()
		{
			return Singleton<BattleService>.instance.CurrentState == BattleState.Finished;
		}
	}
}
