/*
 * Relays a tap on a league row to subscribers: OnSelect invokes every action added through
 * Subscribe with this row's ArenaLeague, and does nothing when none is subscribed.
 */
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.LeaderboardScene {
    public class LeaderboardLeagueSelectController : MonoBehaviour {
        [SerializeField]
        private ArenaLeagueModel _model;
        private event System.Action<ThriftMasterData.ArenaLeague> _leagueselect;

        public void OnSelect() {
            if (_leagueselect != null) {
                _leagueselect(_model.ArenaLeague);
            }
        }

        public void Subscribe(System.Action<ThriftMasterData.ArenaLeague> action) {
            _leagueselect += action;
        }

        public void Unsubscribe(System.Action<ThriftMasterData.ArenaLeague> action) {
            _leagueselect -= action;
        }

    }
}
