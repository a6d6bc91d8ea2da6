/*
 * Tutorial check that the current robot's RequiredModule has a UserCount of at least its master's
 * UpgradeModuleCount. Param is not read.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Domain.Model;
	using Presentation.Common;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughCurrentRobotModulesCondition : BaseTutorialCondition {
		private GamerRobotModel _currentRobot;

		public EnoughCurrentRobotModulesCondition(TutorialCondition model) {
			SetModel(model);
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughCurrentRobotModules; }
		}

		public override bool isConditionMet() {
			if (!GetGamerRobot()) {
				return false;
			}
			if (_currentRobot.IsEmpty) {
				return false;
			}

			RobotModule module = _currentRobot.Robot.Master.RequiredModule;
			// A robot master without a required module fails rather than passing by default.
			if (module == null) {
				return false;
			}

			// For example, an UpgradeModuleCount of 3 passes with a UserCount of 3 and fails with
			// 2.
			return module.UserCount >= _currentRobot.Robot.Master.UpgradeModuleCount;
		}

		private bool GetGamerRobot() {
			if (_currentRobot == null) {
				_currentRobot = GameObject.FindObjectOfType<GamerRobotModel>();
			}
			return _currentRobot != null;
		}
	}
}
