/*
 * Passes when the GamerRobotModel found in the Unity scene has a positive next-grade cost and the
 * loaded gamer's cash is at least that cost.
 */
namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	using BridaFen.Common;
	using ThriftMasterData;
	using BridaFen.Robocon.Domain.Model;
	using UnityEngine;
	using BridaFen.Robocon.Presentation.Common;

	public class EnoughCashForRobotUpgradeCondition : BaseTutorialCondition
	{
		GamerRobotModel _currentRobot;

		public EnoughCashForRobotUpgradeCondition(TutorialCondition model)
		{
			this.SetModel(model);
		}

		public override ConditionType Type
		{
			get { return ConditionType.EnoughCashForRobotUpgrade; }
		}

		public override bool IsConditionMet()
		{
			if (!this.GetGamerRobot())
				return false;

			if (this._currentRobot.IsEmpty)
				return false;

			var cost = _currentRobot.Robot.Master.NextGradeCost;

			// A cost of zero or less fails.
			if (cost <= 0)
				return false;

			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if (gamer == null)
				return false;

			return gamer.Cash >= cost;
		}

		/// <summary>
		/// Searches with FindObjectOfType only while the cached reference compares equal to null.
		/// Once found, the same model is reused on later checks instead of the popup-then-scene
		/// lookup.
		/// </summary>
		bool GetGamerRobot()
		{
			if (this._currentRobot == null)
			{
				this._currentRobot = GameObject.FindObjectOfType<GamerRobotModel>();
			}

			return this._currentRobot != null;
		}
	}
}
