/*
 * Tutorial check that the gamer's cash covers the next grade cost in the master data of the
 * scene's current robot.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Common;
	using Domain.Model;
	using Domain.Networking.Responses;
	using Presentation.Common;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughCashForRobotUpgradeCondition : BaseTutorialCondition {
		private GamerRobotModel _currentRobot;

		public EnoughCashForRobotUpgradeCondition(TutorialCondition model) {
			SetModel(model);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughCashForRobotUpgrade; }
		}

		public override bool isConditionMet() {
			if (!GetGamerRobot()) {
				return false;
			}
			if (_currentRobot.IsEmpty) {
				return false;
			}
			int cost = _currentRobot.Robot.Master.NextGradeCost;
			// A cost of 0 or less is treated as no next grade, so the check fails. With a cost of
			// 500, a gamer with 500 cash passes and one with 499 fails.
			if (cost <= 0) {
				return false;
			}

			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			return gamer.Cash >= cost;
		}

		/// <summary>
		/// Finds the GamerRobotModel once and reuses it; the scene is searched again only while the
		/// cached reference is null.
		/// </summary>
		private bool GetGamerRobot() {
			if (_currentRobot == null) {
				_currentRobot = GameObject.FindObjectOfType<GamerRobotModel>();
			}
			return _currentRobot != null;
		}
	}
}
