/*
 * Passes when the campaign progress model reports the region id parsed from Param in any status
 * other than Locked.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class RegionUnlockedCondition : BaseTutorialCondition
    {
        private int _regionId;

        public RegionUnlockedCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            _regionId = ConvertToInt(_model.Param);
        }

        public override ConditionType Type
        {
            get { return ConditionType.RegionUnlocked; }
        }

        public override bool IsConditionMet()
        {
            var campaignProgress = SuperNovaModelManager.Instance.Get<CampaignProgress>();

            // The status is worked out on each check, so a region unlocked during play is seen at
            // the next check.
            var status = campaignProgress.CalculateRegionStatus(_regionId);
            return (status != CampaignProgress.StatusType.Locked);
        }
    }
}
