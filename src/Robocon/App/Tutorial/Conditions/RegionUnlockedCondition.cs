/*
 * Tutorial check that a region, chosen by the id in Param, is open to the gamer. The region must
 * exist in the master data, the gamer's level must reach its unlock level, and its stage-based
 * status must not be Locked. Any missing model makes the check fail.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using BridaFen.Common;
	using Domain.Model;
	using Domain.Networking.Responses;
	using ThriftMasterData;
	using UnityEngine;

	public class RegionUnlockedCondition : BaseTutorialCondition {
		private int _regionId;

		public RegionUnlockedCondition(TutorialCondition model) {
			SetModel(model);

			_regionId = ConvertToInt(_model.Param);
		}

		public override ConditionType Type {
			get { return ConditionType.RegionUnlocked; }
		}

		public override bool isConditionMet() {
			MasterData masterData = ModelManager.Instance.Get<MasterData>();
			if (masterData == null) {
				return false;
			}

			Gamer gamer = ModelManager.Instance.Get<Gamer>();
			if (gamer == null) {
				return false;
			}

			CampaignProgress campaignProgress = ModelManager.Instance.Get<CampaignProgress>();
			if (campaignProgress == null) {
				return false;
			}

			if (!masterData.Region.ContainsKey(_regionId)) {
				return false;
			}
			Region region = masterData.Region[_regionId];

			// The level gate is inclusive: an UnlockLevel of 10 fails at level 9 and passes at
			// level 10.
			if (region.UnlockLevel > gamer.CurrentLevel) {
				return false;
			}

			CampaignProgress.StatusType statusType = campaignProgress.RegionStatusByStages(_regionId);
			return statusType != CampaignProgress.StatusType.Locked;
		}
	}
}
