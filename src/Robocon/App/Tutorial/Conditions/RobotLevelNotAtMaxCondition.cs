/*
 * Tutorial check that the robot in the scene's GamerRobotModel is below its level cap. The
 * component is found once and cached, and Param is not read.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Presentation.Common;
	using ThriftMasterData;
	using UnityEngine;

	public class RobotLevelNotAtMaxCondition : BaseTutorialCondition {
		private GamerRobotModel _currentRobot;

		public RobotLevelNotAtMaxCondition(TutorialCondition model) {
			SetModel(model);
		}

		public override ConditionType Type {
			get { return ConditionType.RobotLevelNotAtMax; }
		}

		public override bool isConditionMet() {
			if (!GetGamerRobot()) {
				return false;
			}
			if (_currentRobot.IsEmpty) {
				return false;
			}

			// The comparison is strictly less than: with a LevelMax of 30, a CurrentLevel of 30
			// fails and 29 passes.
			return _currentRobot.Robot.CurrentLevel < _currentRobot.Robot.LevelMax;
		}

		private bool GetGamerRobot() {
			if (_currentRobot == null) {
				_currentRobot = GameObject.FindObjectOfType<GamerRobotModel>();
			}
			return _currentRobot != null;
		}
	}
}
