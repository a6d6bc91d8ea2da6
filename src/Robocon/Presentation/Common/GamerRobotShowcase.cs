/*
 * Drives a carousel of the player's robots. On each gamer model update it rebuilds a shuffled list
 * of at most limit robots, preferring bodies whose family appears in a deck of one of the chosen
 * deck types. ShowNextRobot and ShowPreviousRobot step through that list and push each robot into
 * a target model. The current index survives rebuilds and is wrapped by the list size on every
 * step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.App.Services;
using BridaFen.Common;
using ThriftMasterData;
using System.Linq;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerRobotShowcase : MonoEventController<GamerModel> {
        #region Fields
        /// <summary>
        /// Maximum number of robots kept after shuffling; the list is shorter when the player owns
        /// fewer robots.
        /// </summary>
        [SerializeField]
        private int limit = 5;
        [SerializeField]
        private DeckType[] _decks = new DeckType[] {
            DeckType.DEFAULT, DeckType.CAMPAIGN
        };
        [SerializeField]
        private GamerRobotModel _targetModel;
        /// <summary>
        /// Starts at -1, so the first ShowNextRobot lands on index 0.
        /// </summary>
        private int _currentIndex = -1;
        private IList<GamerRobot> _list = new List<GamerRobot>();
        #endregion
        #region MVP
        protected override void OnModelUpdate(GamerModel model) {
            UpdateList();
        }

        private void UpdateList() {
            if(_model == null) {
                return;
            }
            if(_model.Gamer == null) {
                return;
            }
            _list = null;
            var decksSet = new HashSet<DeckType>(_decks);
            var decks = _model.Gamer.Decks.Values
                .Where(d => decksSet.Contains(d.Type));
            var robots = new HashSet<int>(decks.SelectMany(d => d.RobotFamilyIds));

            IEnumerable<GamerRobot> list = null;
            if(_decks != null) {
                list = _model.Gamer.RobotBodys.Values.Where(r => robots.Contains(r.Master.FamilyId));
            }
            // Falls back to every owned body when no body matches the selected decks, so deck
            // filtering alone cannot leave the carousel empty.
            if(list == null || !list.Any()) {
                list = _model.Gamer.RobotBodys.Values;
            }
            // Distinct removes duplicates using GamerRobot equality. Ordering by a fresh random
            // key per element then shuffles the list, and only the first limit entries are kept.
            _list = list.Distinct().OrderBy(b => UnityEngine.Random.Range(0f, 1f)).Take(this.limit).ToList();
        }

        public void ShowNextRobot() {
            if(!this.IsListReady) {
                return;
            }
            if(_targetModel == null) {
                return;
            }
            GamerRobot robot = this.GetNextRobot();
            _targetModel.SetModel(robot);
        }
        public void ShowPreviousRobot() {
            if(!this.IsListReady) {
                return;
            }
            if(_targetModel == null) {
                return;
            }
            GamerRobot robot = this.GetPreviousRobot();
            _targetModel.SetModel(robot);
        }
        #endregion

        #region Behavior
        private GamerRobot GetNextRobot() {
            _currentIndex = ( _currentIndex + 1 ) % _list.Count;
            return _list[_currentIndex];
        }

        /// <summary>
        /// The C# remainder keeps the sign of the dividend, so stepping back from 0 gives -1, which
        /// is then wrapped to the last index. For example, with 5 robots, index 0 goes to 4.
        /// </summary>
        private GamerRobot GetPreviousRobot() {
            _currentIndex = ( _currentIndex - 1 ) % _list.Count;
            if(_currentIndex < 0) {
                _currentIndex = _list.Count - 1;
            }
            return _list[_currentIndex];
        }
        #endregion

        #region Properties
        private bool IsListReady {
            get {
                return _list != null && _list.Count > 0;
            }
        }
        #endregion
    }
}
