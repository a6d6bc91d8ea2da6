/*
 * Shows one league's leaderboard as rows of EntryModel prefabs. Each model update requests the top
 * entries, while Neighbors requests the entries around the gamer instead. Either request lands in
 * OnSuccess, which clears the rows and refills them from the leaderboard entry keyed by the league
 * id. SetUpButtons shows the Me or Top switch button only when the displayed league is the gamer's
 * current league.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.LeaderboardScene {
    [RequireComponent(typeof(PrefabInstantiator))]
    public class ArenaLeagueLeaderBoardList : MonoEventView<ArenaLeagueModel> {

        [SerializeField]
        protected PrefabInstantiator _rankPrefab;

        [SerializeField]
        private GameObject _meButton;
        [SerializeField]
        private GameObject _topButton;

        protected override void OnModelUpdate(ArenaLeagueModel model) {
            Top();
        }
        public void Neighbors() {
            Singleton<ArenaService>.instance.LeaderboardNeighbors(_model.ArenaLeague.EventId, _model.ArenaLeague.LeagueId, 5, OnSuccess);
            // Button states are set right after the request is sent, not when its reply arrives.
            SetUpButtons(true);
        }

        public void Top() {
            Singleton<ArenaService>.instance.LeaderboardAll(_model.ArenaLeague.EventId, onSuccess: OnSuccess);
            SetUpButtons(false);
        }

        private void SetUpButtons(bool isMe) {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            var league = gamer.GetCurrentLeague();
            // If the gamer has no current league, or it differs from the one shown, both buttons
            // are hidden.
            if(league == null || league.LeagueId != _model.ArenaLeague.LeagueId) {
                _topButton.SetActive(false);
                _meButton.SetActive(false);
            } else {
                // After Neighbors (isMe true) only Top is offered, and after Top only Me, so the
                // visible button always switches to the other view.
                if(isMe) {
                    _meButton.SetActive(false);
                    _topButton.SetActive(true);
                } else {
                    _meButton.SetActive(true);
                    _topButton.SetActive(false);
                }
            }
        }


        public void OnSuccess(Leaderboard leaderboard) {
            _rankPrefab.ClearContent();

            // The leaderboard is looked up with the league id as a string; for example, league 12
            // reads the entry "12".
            foreach (LeaderboardResponse.Entry entry in leaderboard.LeaderBoard[_model.ArenaLeague.LeagueId.ToString()]) {                
                GameObject scoreObj = _rankPrefab.InstantiateResource();
                EntryModel em = ComponentUtility.FindComponentBottom<EntryModel>(scoreObj, true);
                em.SetModel(entry);
            }
        }
    }
}
