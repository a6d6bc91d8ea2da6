/*
 * Tutorial check that a single sweep of the stage shown in an active StageDetailModel would be
 * allowed. The VIP sweep limit must allow one sweep, the stage must have 3 stars, its clear limit
 * must not be exceeded, and campaign energy must cover the cost.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using BridaFen.Common;
	using Domain.Model;
	using Presentation.Scripts.StoryModeScene;
	using ThriftMasterData;
	using UnityEngine;

	public class SweepReadyCondition : BaseTutorialCondition {
		private StageDetailModel _currentStage;

		public SweepReadyCondition(TutorialCondition model) {
			SetModel(model);
		}

		public override ConditionType Type {
			get { return ConditionType.SweepReady; }
		}

		public override bool isConditionMet() {
			if (!GetCurrentStageDetail()) {
				return false;
			}

			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			Stage stage = _currentStage.Stage.Stage;

			int sweepCount = 1;
			int sweepLimit = VIPLevel.GetSweepLimit(gamer.VipPoints);
			if (sweepCount > sweepLimit) {
				return false;
			}

			if (_currentStage.Stage.Stars < 3) {
				return false;
			}

			// A ClearLimit of 0 or less means no limit. With a limit of 5, 4 clears pass and 5
			// clears fail.
			if (stage.ClearLimit > 0 && gamer.GetCurrentStageClears(stage.Id) + sweepCount > stage.ClearLimit) {
				return false;
			}

			if (gamer.Stats.CalculatedCampaignEnergy < stage.EnergyCost * sweepCount) {
				return false;
			}

			return true;
		}

		private bool GetCurrentStageDetail() {
			if (_currentStage == null) {
				_currentStage = GameObject.FindObjectOfType<StageDetailModel>();
			}

			if (_currentStage == null) {
				return false;
			}
			if (_currentStage.IsEmpty) {
				return false;
			}
			if (_currentStage.gameObject == null) {
				return false;
			}
			// A found but inactive detail view does not count, so the check passes only while its
			// object is active.
			if (!_currentStage.gameObject.activeSelf) {
				return false;
			}

			return true;
		}
	}
}
