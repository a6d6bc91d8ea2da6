/*
 * Tutorial check that one skill slot on the scene's current robot, keyed by Param, can still level
 * up. The robot component and the slot's skill are cached after the first lookup, and the robot
 * must not be empty before the skill is read from its Skills.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Domain.Model;
	using Presentation.Common;
	using System.Collections.Generic;
	using ThriftMasterData;
	using UnityEngine;

	public class SkillSlotNotAtMaxLevelCondition : BaseTutorialCondition {
		private GamerRobotModel _currentRobot;
		private GamerRobotSkill _selectedModel;
		private string _slot;

		public SkillSlotNotAtMaxLevelCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			_slot = _model.Param;
		}

		public override ConditionType Type {
			get { return ConditionType.SkillSlotNotAtMaxLevel; }
		}

		public override bool isConditionMet() {
			if (!GetGamerRobot()) {
				return false;
			}
			if (_currentRobot.IsEmpty) {
				return false;
			}
			if (!GetSelectedModel()) {
				return false;
			}
			if (_selectedModel.NextLevel == null) {
				return false;
			}

			// Passes when the next level exists and NextLevel.IsCapped returns false for the
			// robot's RobotStats.Level; a missing next level has already failed above.
			return !_selectedModel.NextLevel.IsCapped(_currentRobot.RobotStats.Level);
		}

		private bool GetGamerRobot() {
			if (_currentRobot == null) {
				_currentRobot = GameObject.FindObjectOfType<GamerRobotModel>();
			}
			return _currentRobot != null;
		}
		/// <summary>
		/// Uses an ordinal, case-sensitive key match; the found skill is reused on later calls.
		/// </summary>
		private bool GetSelectedModel() {
			if (_selectedModel == null) {
				Dictionary<string, GamerRobotSkill> skills = _currentRobot.Robot.Skills;
				foreach (string type in skills.Keys) {
					if (string.Equals(type, _slot)) {
						_selectedModel = skills[type];
						return true;
					}
				}
			}

			return _selectedModel != null;
		}
	}
}
