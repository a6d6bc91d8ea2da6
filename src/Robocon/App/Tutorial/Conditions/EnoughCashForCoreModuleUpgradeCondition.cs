/*
 * Tutorial check that the gamer's cash covers the next version cost of the robot held by the
 * scene's GamerRobotModel. Param is not read, and the robot component is found once and cached.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Common;
	using Domain.Model;
	using Domain.Networking.Responses;
	using Presentation.Common;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughCashForCoreModuleUpgradeCondition : BaseTutorialCondition {
		private GamerRobotModel _currentRobot;

		public EnoughCashForCoreModuleUpgradeCondition(TutorialCondition model) {
			SetModel(model);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughCashForCoreModuleUpgrade; }
		}

		public override bool isConditionMet() {
			if (!GetGamerRobot()) {
				return false;
			}
			if (_currentRobot.IsEmpty) {
				return false;
			}
			// With no next version there is nothing to upgrade, so the check fails rather than
			// reading a missing cost.
			if (_currentRobot.Robot.NextVersion == null) {
				return false;
			}

			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			return gamer.Cash >= _currentRobot.Robot.NextVersion.Cost;
		}

		/// <summary>
		/// Unity's overloaded null test makes a destroyed cached component compare as null, which
		/// triggers a fresh scene search.
		/// </summary>
		private bool GetGamerRobot() {
			if (_currentRobot == null) {
				_currentRobot = GameObject.FindObjectOfType<GamerRobotModel>();
			}
			return _currentRobot != null;
		}
	}
}
