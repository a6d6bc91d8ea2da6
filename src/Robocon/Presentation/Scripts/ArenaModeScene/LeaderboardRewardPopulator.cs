/*
 * Fills a list with one reward prefab per leaderboard reward that master data holds for the arena
 * league's event and league ids. Awake and Start each log an error and stop when a serialized
 * reference is missing. Start also requires the league data to be present, then runs LoadAll once.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.ArenaModeScene
{
    /// <summary>
    /// RequireComponent only ensures a PrefabInstantiator exists on this object. _rewardPrefab is
    /// still a separate serialized reference, checked in Awake and Start.
    /// </summary>
    [RequireComponent(typeof(PrefabInstantiator))]
    public class LeaderboardRewardPopulator : MonoBehaviour
    {
        [SerializeField]
        protected PrefabInstantiator _rewardPrefab;
        
        [SerializeField]
        private ArenaLeagueModel _arenaLeague;

        private void Awake()
        {
            if (_rewardPrefab == null)
            {
                UnityEngine.Debug.LogError("Could not find required component PrefabInstantiator for [Reward Prefab]");
                return;
            }

            if (_arenaLeague == null)
            {
                UnityEngine.Debug.LogError("Could not find required component EventModel for [Arena League]");
                return;
            }
        }

        private void Start()
        { 
            if (_rewardPrefab == null)
            {
                UnityEngine.Debug.LogError("Could not find required component PrefabInstantiator for [Reward Prefab]");
                return;
            }

            if (_arenaLeague == null)
            {
                UnityEngine.Debug.LogError("Could not find required component EventModel for [Arena League]");
                return;
            }

            if (_arenaLeague.ArenaLeague == null)
            {
                UnityEngine.Debug.LogError("The Event is null for [Arena League]");
                return;
            }

            LoadAll();
        }

        /// <summary>
        /// Clears earlier instances first, so calling it again rebuilds the list instead of
        /// appending to it.
        /// </summary>
        private void LoadAll()
        {
            _rewardPrefab.ClearContent();
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            var leaderboardRewards = masterData.GetLeaderBoardRewards(_arenaLeague.ArenaLeague.EventId, _arenaLeague.ArenaLeague.LeagueId);
            foreach (var leaderboardReward in leaderboardRewards)
            {
                var item = _rewardPrefab.InstantiateResource();
                // A failed instantiation is logged and skipped, so the remaining rewards still
                // appear.
                if (item == null)
                {
                    UnityEngine.Debug.LogError("Could not instantiate Reward Prefab");
                    continue;
                }

                var reward = item.FindComponentBottom<LeaderboardRewardsModel>();
                reward.SetModel(leaderboardReward);
                // A reward with Id 5 is named "[Leaderboard Reward 5]".
                item.name = string.Format("[Leaderboard Reward {0}]", leaderboardReward.Id);
            }
        }
    }
}
