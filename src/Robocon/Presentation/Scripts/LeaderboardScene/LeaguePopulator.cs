/*
 * Builds the league selector rows for the event held in _event, with one prefab instance for each
 * league that master data lists for that event id. Each row's ArenaLeagueModel gets its league,
 * and its selected-tint view is pointed at the shared _league reference. Its select controller
 * reports taps to the scene controller's OnSelectLeague. Start subscribes to the event model so
 * any later non-null event triggers a rebuild, and builds at once if an event is already present.
 */
using BridaFen.Common;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using System.Collections.Generic;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Services;

namespace BridaFen.Robocon.Presentation.Scripts.LeaderboardScene {
    using UnityEngine;

    [RequireComponent(typeof(PrefabInstantiator))]
    public class LeaguePopulator : MonoBehaviour {

        [SerializeField]
        protected PrefabInstantiator _leaguePrefab;
        [SerializeField]
        private EventModel _event;
        [SerializeField]
        private ArenaLeagueModel _league;

        [SerializeField]
        private LeaderboardSceneController _controller;


        // ===============================================
        // MONOBEHAVIOURS
        #region MONOBEHAVIOURS
        private void Awake() {
            if (_leaguePrefab == null) {
                return;
            }

            if(_event == null) {
                return;
            }
        }


        /// <summary>
        /// Nothing is built when the prefab or the event model is missing; an event set later (the
        /// scene's controller sets it in Initialize, after Start) builds the rows then.
        /// </summary>
        void Start() {
            if (_leaguePrefab == null) {
                return;
            }

            if (_event == null) {
                return;
            }

            // The handler ignores updates whose Event is null, so clearing the event keeps the
            // existing rows rather than emptying the list.
            _event.Subscribe(model => { if (model.Event != null) LoadAll(); });

            if(_event.Event == null) {
                return;
            }
            // load
            LoadAll();
        }
        #endregion MONOBEHAVIOURS


        // ===============================================
        // FUNCTIONS
        #region FUNCTIONS
        private void LoadAll() {
            // Clearing first means each call replaces the rows, so repeated event updates never
            // duplicate leagues.
            _leaguePrefab.ClearContent();

            ThriftMasterData.MasterData master = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            List<ThriftMasterData.ArenaLeague> leagues = master.GetLeagues(_event.Event.Id);
            foreach (var league in leagues) {
                var _leagueGO = _leaguePrefab.InstantiateResource();
                if (_leagueGO == null) {
                    // A failed instantiation skips only that league; the remaining leagues are
                    // still built.
                    continue;
                }
                var _leagueModel = ComponentUtility.FindComponentBottom<ArenaLeagueModel>(_leagueGO, true);
                _leagueModel.SetModel(league);
                var _tintView = ComponentUtility.FindComponentBottom<ArenaLeagueSelectedTintView>(_leagueGO, true);
                _tintView.SetReferenceLeague(_league);
                var _selectController = ComponentUtility.FindComponentBottom<LeaderboardLeagueSelectController>(_leagueGO, true);
                // Every row reports its league selection directly to the scene controller.
                _selectController.Subscribe(_controller.OnSelectLeague);
                // For example, a league named Gold gets the object name "[League Gold]".
                _leagueGO.name = string.Format("[League {0}]", league.Name);
            }
        }
        #endregion FUNCTIONS

    }
}
