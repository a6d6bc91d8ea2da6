/*
 * Tutorial check that the interactable skill of one battle participant, picked by the robot id in
 * Param, reports ready. The scene's TeamModel and the matching participant are found on first use
 * and cached, the team first because the participant search reads its Participants.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using Presentation.Common;
	using ThriftMasterData;
	using UnityEngine;

	public class SkillReadyCondition : BaseTutorialCondition {
		private TeamModel _teamModel;
		private Domain.Battle.BattleParticipant _selectedParticipant;

		private int _id;

		public SkillReadyCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			_id = ConvertToInt(_model.Param);
		}

		public override ConditionType Type {
			get { return ConditionType.SkillReadyCondition; }
		}

		public override bool isConditionMet() {
			if (!CheckTeam()) {
				return false;
			}
			if (!CheckParticipant()) {
				return false;
			}

			// A participant with no interactable skill fails instead of being treated as ready.
			if (_selectedParticipant.userInteractableSkill == null) {
				return false;
			}

			return _selectedParticipant.userInteractableSkill.IsReady;
		}

		private bool CheckTeam() {
			if (_teamModel == null) {
				_teamModel = GameObject.FindObjectOfType<TeamModel>();
			}
			return _teamModel != null;
		}
		private bool CheckParticipant() {
			if (_selectedParticipant == null) {
				if (_teamModel.IsEmpty) {
					return false;
				}
				if (_teamModel.Participants == null) {
					return false;
				}

				// The first participant whose stats carry robot id _id is stored; null entries and
				// entries without stats are skipped.
				foreach (Domain.Battle.BattleParticipant participant in _teamModel.Participants) {
					if (participant == null) {
						continue;
					}
					if (participant.stats == null) {
						continue;
					}
					if (participant.stats.RobotID == _id) {
						_selectedParticipant = participant;
						break;
					}
				}
			}

			return _selectedParticipant != null;
		}
	}
}
