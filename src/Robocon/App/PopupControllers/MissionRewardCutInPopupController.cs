/*
 * Steps through an achievement's rewards one at a time, then optionally shows a player XP screen,
 * then closes. Initialize validates the data and looks for a RewardModel among the children if
 * none is wired. It closes with an error log on any failure, otherwise shows the first entry. Each
 * later ShowNext call advances the shared _currentIndex.
 */
using UnityEngine;
using System.Collections;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using ThriftMasterData;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common;
using System.Collections.Generic;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class MissionRewardCutInPopupController : BasePopupController<Achievement>
    {
        [SerializeField] private RewardModel _currentModel;
        [SerializeField] private XPModel _xpModel;

        /// <summary>
        /// Starts at -1 so that the first ShowNext lands on index 0.
        /// </summary>
        private int _currentIndex = -1;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Debug.LogError("Expected data is null");
                Close();
                return;
            }

            if (_modelData.Rewards == null)
            {
                Debug.LogError("Expected Array data is null");
                Close();
                return;
            }

            if (_currentModel == null)
            {
                _currentModel = this.FindComponentBottom<RewardModel>(true);
                if (_currentModel == null)
                {
                    Debug.LogError("Could not find ServerGachaResultModel");
                    Close();
                    return;
                }
            }

            ShowNext();
        }

        public void ShowNext()
        {
            this._currentIndex++;

            IList<Reward> rewards = _modelData.Rewards;

            // Example with 2 rewards and PlayerXp 50: indices 0 and 1 show the rewards, index 2
            // clears the reward view and shows the XP, and index 3 closes. With PlayerXp 0, index
            // 2 closes.
            if (this._currentIndex >= rewards.Count)
            {
                if (_modelData.PlayerXp > 0 && _currentIndex == rewards.Count)
                {
                    _currentModel.SetModel(null);
                    _xpModel.SetModel(_modelData.PlayerXp);
                }
                else
                {
                    Close();
                }
            }
            else
            {
                this._currentModel.SetModel(rewards[this._currentIndex]);
            }
        }
    }
}
