using System.Linq;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.EditDeckScene {
    /// <summary>
    /// Marks an item of the robot list that is in the deck: its target is shown while the deck
    /// (Model) holds the robot (Model3). Both models are set by the list that makes the item.
    /// </summary>
    public class DeckGamerRobotView : MonoBehaviour {
        [SerializeField]
        private DeckModel _model;

        [SerializeField]
        private GamerRobotModel _model3;

        [SerializeField]
        private GameObject _inDeckTarget;

        public DeckModel Model {
            get { return _model; }
            set {
                if (_model != null) {
                    _model.Unsubscribe(OnModelUpdate);
                }
                _model = value;
                if (_model != null) {
                    _model.Subscribe(OnModelUpdate);
                }
                UpdateView();
            }
        }

        public GamerRobotModel Model3 {
            get { return _model3; }
            set {
                if (_model3 != null) {
                    _model3.Unsubscribe(OnModelUpdate);
                }
                _model3 = value;
                if (_model3 != null) {
                    _model3.Subscribe(OnModelUpdate);
                }
                UpdateView();
            }
        }

        private void Awake() {
            // Models set in the inspector are bound like the ones set later.
            Model = _model;
            Model3 = _model3;
        }

        private void OnModelUpdate(DeckModel model) {
            UpdateView();
        }

        private void OnModelUpdate(GamerRobotModel model) {
            UpdateView();
        }

        /// <summary>
        /// True while the deck has the robot (of the same body) in one of its slots.
        /// </summary>
        public bool IsInDeck {
            get {
                if (_model == null || _model.IsEmpty || _model.Robots == null || _model3 == null || _model3.Robot == null) {
                    return false;
                }
                int bodyId = _model3.Robot.RobotBodyId;
                return _model.Robots.Values.Any(r => r != null && r.RobotBodyId == bodyId);
            }
        }

        private void UpdateView() {
            if (_inDeckTarget != null) {
                _inDeckTarget.SetActive(IsInDeck);
            }
        }
    }

    /// <summary>
    /// Marks an item of the pilot list that is in the deck: its target is shown while the deck
    /// (Model) holds the pilot (Model3). Both models are set by the list that makes the item.
    /// </summary>
    public class DeckGamerPilotView : MonoBehaviour {
        [SerializeField]
        private DeckModel _model;

        [SerializeField]
        private GamerPilotModel _model3;

        [SerializeField]
        private GameObject _inDeckTarget;

        public DeckModel Model {
            get { return _model; }
            set {
                if (_model != null) {
                    _model.Unsubscribe(OnModelUpdate);
                }
                _model = value;
                if (_model != null) {
                    _model.Subscribe(OnModelUpdate);
                }
                UpdateView();
            }
        }

        public GamerPilotModel Model3 {
            get { return _model3; }
            set {
                if (_model3 != null) {
                    _model3.Unsubscribe(OnModelUpdate);
                }
                _model3 = value;
                if (_model3 != null) {
                    _model3.Subscribe(OnModelUpdate);
                }
                UpdateView();
            }
        }

        private void Awake() {
            Model = _model;
            Model3 = _model3;
        }

        private void OnModelUpdate(DeckModel model) {
            UpdateView();
        }

        private void OnModelUpdate(GamerPilotModel model) {
            UpdateView();
        }

        /// <summary>
        /// True while the deck has the pilot in one of its slots.
        /// </summary>
        public bool IsInDeck {
            get {
                if (_model == null || _model.IsEmpty || _model.Pilots == null || _model3 == null || _model3.GamerPilot == null) {
                    return false;
                }
                int pilotId = _model3.GamerPilot.PilotId;
                return _model.Pilots.Values.Any(p => p != null && p.PilotId == pilotId);
            }
        }

        private void UpdateView() {
            if (_inDeckTarget != null) {
                _inDeckTarget.SetActive(IsInDeck);
            }
        }
    }
}
