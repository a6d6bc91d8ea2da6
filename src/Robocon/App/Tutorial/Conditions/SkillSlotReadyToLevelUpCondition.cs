/*
 * Tutorial check that one skill slot on the scene's current robot, keyed by Param, can be levelled
 * up now. It locates and caches the robot and gamer components and the slot's skill. It then
 * requires, in turn, spare skill points, a next level not capped at the robot's level, and the
 * skill being unlocked for the robot's OSVer.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Domain.Model;
	using Presentation.Common;
	using System.Collections.Generic;
	using ThriftMasterData;
	using UnityEngine;

	public class SkillSlotReadyToLevelUpCondition : BaseTutorialCondition {
		private GamerModel _gamerModel;
		private GamerRobotModel _currentRobot;
		private GamerRobotSkill _skillModel;
		private string _slot;

		public SkillSlotReadyToLevelUpCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			_slot = _model.Param;
		}

		public override ConditionType Type {
			get { return ConditionType.SkillSlotReadyToLevelUp; }
		}

		public override bool isConditionMet() {
			if (!GetGamerRobot()) {
				return false;
			}
			if (!GetGamer()) {
				return false;
			}
			if (_currentRobot.IsEmpty) {
				return false;
			}

			// The skill lookup reads the robot's skills, so it comes after the empty check.
			if (!GetSkillModel()) {
				return false;
			}


			// Zero or negative calculated points fail, so at least one point must be free.
			bool noSkillPoints = _gamerModel.Gamer.Stats.CalculatedSkillPoints <= 0;
			if (noSkillPoints) {
				return false;
			}

			// Starts as true so a skill with no next level fails the same way as a capped one.
			bool noNextLevel = true;
			if (_skillModel.NextLevel != null) {
				noNextLevel = _skillModel.NextLevel.IsCapped(_currentRobot.RobotStats.Level);
			}
			if (noNextLevel) {
				return false;
			}

			if (!_skillModel.Unlocked(_currentRobot.Robot.OSVer)) {
				return false;
			}

			return true;
		}

		private bool GetGamerRobot() {
			if (_currentRobot == null) {
				_currentRobot = GameObject.FindObjectOfType<GamerRobotModel>();
			}
			return _currentRobot != null;
		}
		private bool GetGamer() {
			if (_gamerModel == null) {
				_gamerModel = GameObject.FindObjectOfType<GamerModel>();
			}
			return _gamerModel != null;
		}
		/// <summary>
		/// The first key equal to _slot, compared ordinally and case-sensitively, is stored and
		/// reused on later calls.
		/// </summary>
		private bool GetSkillModel() {
			if (_skillModel == null) {
				Dictionary<string, GamerRobotSkill> skills = _currentRobot.Robot.Skills;
				foreach (string type in skills.Keys) {
					if (string.Equals(type, _slot)) {
						_skillModel = skills[type];
						return true;
					}
				}
			}

			return _skillModel != null;
		}
	}
}
