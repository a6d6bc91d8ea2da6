/*
 * Lists the EP rewards of an arena league, one prefab instance each. Start stops with a logged
 * error if the instantiator, the league model or the model's league data is missing. Otherwise
 * LoadAll clears old entries and fetches the rewards for the league's event and league ids from
 * the master data. It then instantiates an entry per reward, sets the EpRewardsModel found in it
 * and names it with the reward id.
 */
using UnityEngine;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Common;
using BridaFen.MVP.Common;
using ThriftMasterData;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Presentation.Scripts.ArenaModeScene
{
    [RequireComponent(typeof(PrefabInstantiator))]
    public class EPRewardPopulator : MonoBehaviour
    {
        [SerializeField]
        protected PrefabInstantiator _rewardPrefab;
        [SerializeField] private ArenaLeagueModel _arenaLeague;


        /// <summary>
        /// These checks log early only; Start still runs and repeats them before loading.
        /// </summary>
        void Awake()
        {
            if (_rewardPrefab == null)
            {
                Debug.LogError("Could not find required component PrefabInstantiator for [Reward Prefab]");
                return;
            }

            if (_arenaLeague == null)
            {
                Debug.LogError("Could not find required component EventModel for [Arena League]");
                return;
            }
        }
        // Use this for initialization
        void Start()
        {

            if (_rewardPrefab == null)
            {
                Debug.LogError("Could not find required component PrefabInstantiator for [Reward Prefab]");
                return;
            }

            if (_arenaLeague == null)
            {
                Debug.LogError("Could not find required component EventModel for [Arena League]");
                return;
            }

            // The league data supplies the event and league ids the reward query needs, so loading
            // is skipped without it.
            if (_arenaLeague.ArenaLeague == null)
            {
                Debug.LogError("The Event is null for [Arena League]");
                return;
            }

            LoadAll();
        }

        void LoadAll()
        {
            _rewardPrefab.ClearContent();
            var masterdata = SuperNovaModelManager.Instance.Get<MasterData>();
            var epRewards = masterdata.GetEpRewards(_arenaLeague.ArenaLeague.EventId, _arenaLeague.ArenaLeague.LeagueId);
            foreach (var item in epRewards)
            {
                // A null instance is logged and the loop moves on, leaving gaps rather than
                // stopping the list.
                var go = _rewardPrefab.InstantiateResource();
                if (go == null)
                {
                    Debug.LogError("Could not instantiate Reward Prefab");
                    continue;
                }
                var model = ComponentUtility.FindComponentBottom<EpRewardsModel>(go, true);
                model.SetModel(item);
                go.name = string.Format("[EP Reward {0}]", item.Id);
            }
        }
    }
}
