/*
 * Lists the gamer's available missions, daily or not according to _daily, as one MissionModel row
 * each, and rebuilds the list whenever MissionService reports success. Start loads the row prefab
 * only if the loader is still in the None state, and the first build happens when that load
 * finishes. The subscription made in Awake is undone in OnDestroy.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeMissionsView : MonoBehaviour {

        [SerializeField]
        private PrefabAutomaticInstantiator _loader = null;
        /// <summary>
        /// Set in the inspector and passed straight to GetAvailableMissions, so each instance of
        /// this view shows either the daily or the non-daily missions.
        /// </summary>
        [SerializeField]
        private bool _daily;

        //========================================================================
        //   Inherit
        //========================================================================
        public void Awake() {
            Singleton<MissionService>.instance.SubscribePermanentOnSuccess(LoadAll);
        }

        public void OnDestroy() {
            Singleton<MissionService>.instance.UnsubscribePermanentOnSuccess(LoadAll);
        }

        private void Start() {
            // load
            if (_loader.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None) {
                _loader.Subscribe(OnResourceLoaded);
                _loader.Load();
            }
        }

        //========================================================================
        //   Subscribe
        //========================================================================
        private void OnResourceLoaded(Object prefab) {
            // A null prefab means the load failed, so the list stays empty.
            if (prefab == null) {
                return;
            }
            LoadAll();
        }

        //========================================================================
        //   Functions
        //======================================================================== 
        private void LoadAll() {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            // Clearing before repopulating makes each call a full rebuild, so repeated success
            // events do not stack duplicate rows.
            _loader.ClearContent();
            List<ThriftMasterData.Achievement> missions = gamer.GetAvailableMissions(_daily);
            foreach (var mission in missions) {
                InstantiateMission(mission);
            }
        }

        private void InstantiateMission(ThriftMasterData.Achievement mission) {
            MissionModel mm = _loader.InstantiateResource<MissionModel>(true);
            if(mm == null) {
                return;
            }
            mm.SetModel(mission);
            // For example, a mission with Id 7 gets the object name "[MissionId: 7]".
            mm.name = string.Format("[MissionId: {0}]", mission.Id);
        }
    }

}
