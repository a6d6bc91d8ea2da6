/*
 * Tutorial check that the gamer's cash covers the next level cost of one skill slot on the scene's
 * current robot, with the slot key taken from Param. The robot component and then the slot's skill
 * are looked up on first use and cached; the robot comes first because the skill search reads its
 * Skills.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Domain.Model;
	using Presentation.Common;
	using System.Collections.Generic;
	using ThriftMasterData;
	using UnityEngine;

	public class EnoughCashForSkillLevelUpCondition : BaseTutorialCondition {
		private GamerRobotModel _currentRobot;
		private GamerRobotSkill _selectedModel;
		private string _slot;

		public EnoughCashForSkillLevelUpCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			_slot = _model.Param;
		}

		public override ConditionType Type {
			get { return ConditionType.EnoughCashForSkillLevelUp; }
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
			// A skill with no next level cannot be raised, so the condition fails.
			if (_selectedModel.NextLevel == null) {
				return false;
			}

			Gamer gamer = BridaFen.Common.ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			return gamer.Cash >= _selectedModel.NextLevel.Cost;
		}

		private bool GetGamerRobot() {
			if (_currentRobot == null) {
				_currentRobot = GameObject.FindObjectOfType<GamerRobotModel>();
			}
			return _currentRobot != null;
		}
		/// <summary>
		/// Walks the robot's Skills keys for an ordinal, case-sensitive match with _slot; the first
		/// match is stored and kept for later calls.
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
