/*
 * Shows one leaderboard reward bracket from LeaderboardRewardsModel across several UI pieces. Two
 * abstract bases, one bound to a UIBehaviour component and one without, both refuse a model whose
 * bracket is unset, so the concrete views read LeaderboardRewards without a null check. The
 * concrete views grey out the bracket holding the player's weekly rank, show the first reward's
 * quantity, list the remaining rewards, and print the rank range.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ThriftMasterData;


namespace BridaFen.Robocon.Presentation.Common {

    public abstract class BaseLeaderboardRewardsView<T> : SingleEventView<T, LeaderboardRewardsModel>
        where T:UIBehaviour {
        protected override bool CheckModel(LeaderboardRewardsModel model) {
            if (!base.CheckModel (model))
                return false;

            if (model.LeaderboardRewards == null)
                return false;

            return true;
        }
    }

    public abstract class BaseLeaderboardRewardsView : SingleEventView<LeaderboardRewardsModel> {
        protected override bool CheckModel(LeaderboardRewardsModel model) {
            if (!base.CheckModel (model))
                return false;

            if (model.LeaderboardRewards == null)
                return false;

            return true;
        }
    }

    public class LeaderboardRewardsCurrentRankView : BaseLeaderboardRewardsView {
        [SerializeField] private GameObject _greyOut;

        [SerializeField] private ArenaRegistrationEventModel _arenaRegistrationModel;

        protected override void OnAllChecked(LeaderboardRewardsModel model) {
            // The test treats BucketUpper as the smaller rank number and is inclusive on both
            // ends: with Upper 11, Lower 50 and weekly rank 20, 11 <= 20 <= 50 holds and the
            // overlay turns on.
            if (model.LeaderboardRewards.BucketUpper <= _arenaRegistrationModel.CurrentWeeklyRank && _arenaRegistrationModel.CurrentWeeklyRank <= model.LeaderboardRewards.BucketLower) {
                _greyOut.SetActive (true);
            } else {
                _greyOut.SetActive (false);
            }
        }
    }

    public class LeaderboardRewardsFeatureAmountView : BaseLeaderboardRewardsView<Text> {
        [SerializeField] private string _format;

        protected override void OnAllChecked(LeaderboardRewardsModel model) {
            // Falls back to "--" in the same format when the bracket has no rewards.
            if (model.Rewards.Count > 0) {
                var reward = model.Rewards[0];
                _uiComponent.text = string.Format (_format, reward.Quantity).ToUpper ();
            } else {
                _uiComponent.text = string.Format (_format, "--").ToUpper ();
            }
        }
    }

    public class LeaderboardRewardsListGroupView : BaseLeaderboardRewardsView {

        [SerializeField] private string _format;

        [SerializeField] private Text[] _listGroup;

        protected override void OnAllChecked(LeaderboardRewardsModel model) {
            int i = 0;
            // Starts at j = 1 because the first reward is the featured one; e.g. 4 rewards and 5
            // slots fill slots 0-2 with rewards 1-3.
            for (int j = 1; j < model.Rewards.Count && i < _listGroup.Length; j++, i++) {
                _listGroup [i].text = string.Format (_format, model.Rewards [j].ElementName, model.Rewards [j].Quantity);
            }

            // Hides every slot left over; this method never re-activates filled slots.
            for (; i < _listGroup.Length; i++) {
                _listGroup [i].gameObject.SetActive (false);
            }
        }
    }

    public class LeaderboardRewardsRangeView : BaseLeaderboardRewardsView<Text> {
        [SerializeField] private string _format;

        protected override void OnAllChecked(LeaderboardRewardsModel model) {


            _uiComponent.text = string.Format (_format, model.LeaderboardRewards.BucketUpper, model.LeaderboardRewards.BucketLower).ToUpper();
        }
    }
}
