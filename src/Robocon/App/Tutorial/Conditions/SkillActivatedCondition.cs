/*
 * Tutorial check that the player has tapped the skill button of one battle participant, chosen by
 * the robot id in Param. Each call finds and caches the team, then the participant with that robot
 * id, then the Button under that participant's BattleParticipantModel, with each step using the
 * one before. Once all three are found, a click listener is added a single time, and a click sets
 * the flag returned here.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using MVP.Common;
	using Presentation.Common;
	using ThriftMasterData;
	using UnityEngine;
	using UnityEngine.UI;

	public class SkillActivatedCondition : BaseTutorialCondition {
		private TeamModel _teamModel;
		private Domain.Battle.BattleParticipant _selectedParticipant;
		private Button _selectedButton;

		private int _id;
		private bool _activated;
		private bool _subscribed;

		public SkillActivatedCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			_id = ConvertToInt(_model.Param);
		}

		public override ConditionType Type {
			get { return ConditionType.SkillActivatedCondition; }
		}

		public override bool isConditionMet() {
			if (!CheckTeam()) {
				// Any failed lookup runs Reset, dropping the listener and the flag, so a click
				// only counts while the button is still reachable.
				Reset();
				return false;
			}
			if (!CheckParticipant()) {
				Reset();
				return false;
			}
			if (!CheckButton()) {
				Reset();
				return false;
			}
			CheckSubscribe();

			return _activated;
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
		private bool CheckButton() {
			if (_selectedButton == null) {
				BattleParticipantModel[] models = GameObject.FindObjectsOfType<BattleParticipantModel>();
				if (models == null || models.Length <= 0) {
					return false;
				}

				for (int index = 0; index < models.Length; index++) {
					BattleParticipantModel model = models[index];
					if (model == null) {
						continue;
					}

					// If the matched view has no Button, the loop still stops, leaving
					// _selectedButton null so the next call searches again.
					if (model.Participant == _selectedParticipant) {
						_selectedButton = ComponentUtility.FindComponentBottom<Button>(model.gameObject, true);
						break;
					}
				}
			}

			return _selectedButton != null;
		}
		/// <summary>
		/// Clearing _subscribed lets CheckSubscribe add the listener again once every lookup
		/// passes.
		/// </summary>
		private void Reset() {
			_activated = false;
			_subscribed = false;

			if (_selectedButton == null) {
				return;
			}
			if (_selectedButton.onClick == null) {
				return;
			}

			_selectedButton.onClick.RemoveListener(OnButtonClicked);
		}
		private void CheckSubscribe() {
			if (!_subscribed) {
				_selectedButton.onClick.AddListener(OnButtonClicked);
				_subscribed = true;
			}
		}
		private void OnButtonClicked() {
			_activated = true;
		}
	}
}
