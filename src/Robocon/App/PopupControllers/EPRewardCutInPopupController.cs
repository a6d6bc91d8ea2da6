/*
 * Shows the first reward tied to the first EP reward of an arena result. The reward id from
 * EPRewards[0] is resolved through master data into a reward list. The view is set only when both
 * the EP reward array and that list are non-empty; otherwise it is left untouched.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using System.Collections.Generic;
using BridaFen.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class EPRewardCutInPopupController :
        BasePopupController<ArenaResultModel>
    {
        [SerializeField]
        private RewardModel _currentModel;

        public override void Initialize()
        {
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();

            if (_modelData.Result.EPRewards != null && _modelData.Result.EPRewards.Length > 0)
            {
                List<Reward> _rewards = masterData.GetRewardsByID(_modelData.Result.EPRewards[0].RewardId);

                if (_rewards != null && _rewards.Count > 0)
                {
                    _currentModel.SetModel(_rewards[0]);
                }
            }
        }
    }
}
