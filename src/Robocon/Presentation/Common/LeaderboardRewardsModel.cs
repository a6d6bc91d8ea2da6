/*
 * Holds one leaderboard reward bracket, resolves its reward list from master data on first use,
 * and passes the first reward to an optional featured RewardModel before notifying listeners.
 */
using System.Collections.Generic;
using BridaFen.MVP.Common;
using BridaFen.Common;
using ThriftMasterData;


namespace BridaFen.Robocon.Presentation.Common {
    public class LeaderboardRewardsModel : MonoEventModel<LeaderboardRewardsModel> {

        private LeaderboardRewards _leaderboardReward;

        public override bool IsEmpty {
            get {
                return _leaderboardReward == null;
            }
        }

        public LeaderboardRewards LeaderboardRewards {
            get {
                return _leaderboardReward;
            }
        }

        private List<Reward> _rewards;

        /// <summary>
        /// Loaded lazily from MasterData by the bracket's RewardId and then cached. It needs a
        /// bracket stored first, and SetModel does not clear the cache, so it keeps the first list
        /// fetched.
        /// </summary>
        public List<Reward> Rewards {
            get {
                if (_rewards == null) {
                    var masterData = SuperNovaModelManager.Instance.Get<MasterData> ();
                    _rewards = masterData.GetRewardsByID (_leaderboardReward.RewardId);
                }

                return _rewards;
            }
        }

        public void SetModel(LeaderboardRewards reward) {
            if (reward == null)
                return;

            // Stored before Rewards is read below, since that getter uses its RewardId.
            _leaderboardReward = reward;

            if (Rewards.Count > 0 && _featuredReward != null) 
                _featuredReward.SetModel (Rewards[0]);

            RaiseEvent (this);
        }

        [UnityEngine.SerializeField] private RewardModel _featuredReward;
    }
}
