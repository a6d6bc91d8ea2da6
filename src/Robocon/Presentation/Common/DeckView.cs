/*
 * Builds the per-slot view of a deck: which owned robot and pilot sits in each slot, each slot's
 * combined stats, and deck totals for attack, HP and total strength. These are shown in a
 * five-slot formation and three number labels. SetModel is the single entry point; it rebuilds
 * robots, then pilots, then stats, and only then raises the event. The swap methods mutate the
 * deck and go back through SetModel. FormationDeckView forwards each slot's data into per-slot
 * child models and wires its buttons to report the tapped slot through OnConfigureUnit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Scripts.EditDeckScene;

namespace BridaFen.Robocon.Presentation.Common
{
    public class DeckModel : MonoEventModel<DeckModel>
    {
        private Deck _model;

        /// <summary>
        /// These three dictionaries are keyed by slot index from 0, matching positions in the
        /// deck's id arrays; a slot with nothing usable holds null.
        /// </summary>
        private Dictionary<int, FilteredStats> _stats;
        private Dictionary<int, GamerRobot> _robots;
        private Dictionary<int, GamerPilot> _pilots;

        /// <summary>
        /// Raised with a slot index when any of a formation slot's buttons is pressed.
        /// </summary>
        public event Action<int> OnConfigureUnit;

        public IAffinityWeights EnemyAffinityWeight { get; set; }

        public Double Attack { get; private set; }
        public Double HP { get; private set; }
        public Double TotalStrength { get; private set; }

        private void Awake()
        {
            _stats = new Dictionary<int, FilteredStats>();
            _robots = new Dictionary<int, GamerRobot>();
            _pilots = new Dictionary<int, GamerPilot>();
            // A new Deck is the default affinity weights used for TotalStrength; callers may
            // replace it through the setter.
            EnemyAffinityWeight = new Deck();
        }

        public override bool IsEmpty{get { return _model == null; }}

        public void InvokeConfigureAction(int slot)
        {
            if (OnConfigureUnit != null)
            {
                OnConfigureUnit(slot);
            }
        }

        public void SetModel(Deck deck)
        {
            _model		= deck;

            // The order matters: FillPilots reads _robots and FillStats reads both dictionaries,
            // so the event fires only after all three are current.
            FillRobots();
            FillPilots();
            FillStats();
            RaiseEvent(this);
        }

        private Dictionary<int, RobotInfo> GetRobotsStatus()
        {
            if(_model != null && _model.IsSurvival)
            {
                var progressDaily   = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
                var progressSurvival = progressDaily.Survival;
                return progressSurvival.RobotsStatus;
            }
            return null;
        }

        private void FillRobots()
        {
            _robots.Clear();
            if(_model == null) return;

            var gamer   = SuperNovaModelManager.Instance.Get<Gamer>();

            for (int i = 0; i < _model.RobotFamilyIds.Length; i++)
            {
                GamerRobot robot	= null;
                var robotFamilyId   = _model.RobotFamilyIds[i];

                // A family id the gamer does not own leaves the slot null rather than removing it,
                // so slot indexes stay aligned with the deck's arrays.
                if (gamer.RobotBodys.ContainsKey(robotFamilyId))
                {
                    robot			= gamer.RobotBodys[robotFamilyId];
                }
                _robots.Add(i, robot);
            }
        }

        private void FillPilots()
        {
            _pilots.Clear();
            if(_model == null) return;

            var gamer   = SuperNovaModelManager.Instance.Get<Gamer>();

            for (int i = 0; i < _model.PilotIds.Length; i++)
            {
                GamerPilot pilot	= null;
                // A pilot is kept only in a slot that has an owned robot; the lookup of _robots[i]
                // requires PilotIds to be no longer than RobotFamilyIds.
                if (_robots[i] != null && gamer.Pilots.ContainsKey(_model.PilotIds[i]))
                {
                    pilot			= gamer.Pilots[_model.PilotIds[i]];
                }

                _pilots.Add(i, pilot);
            }
        }

        private void FillStats()
        {
            _stats.Clear();

            // Attack and HP are reset before the null check, so a deck set to null reads 0 for
            // both; TotalStrength is only assigned when a deck exists.
            Attack = 0;
            HP = 0;

            if (_model == null) return;

            var robotsStatus = _model.RobotsStatus;
            TotalStrength = Gamer.GetDeckTotalStrength(_model, EnemyAffinityWeight, robotsStatus);

            for (int i = 0; i < _robots.Count; ++i)
            {
                FilteredStats stats	= null;
                var robot			= _robots[i];
                if(robot != null)
                {
                    if(_pilots[i] == null)
                    {
                        stats = PilotStatHelper.GetRobotPlusPilotStats(robot, null);
                    }
                    else
                    {
                        stats = PilotStatHelper.GetRobotPlusPilotStats(robot, new CompletePilot(_pilots[i]));
                    }

                    Attack += stats.Attack;
                    // HP prefers the deck's saved per-robot status over base stats, and a status
                    // at 0 or below adds nothing. Example: base Hp 100 and 200, with a status of
                    // 40 for the first robot only, gives HP 40 + 200 = 240.
                    if(robotsStatus != null && robotsStatus.ContainsKey(robot.RobotBodyId))
                    {
                        var robotStatus = robotsStatus[robot.RobotBodyId];
                        if(robotStatus.HP > 0)HP += robotStatus.HP;
                    }
                    else
                    {
                        HP += stats.Hp;
                    }
                }

                // Empty slots still get an entry, with null stats, so Stats has the same keys as
                // Robots.
                _stats.Add(i, stats);
            }
        }

        public Deck Deck						{ get { return _model; } }

        public int GetRobotSlot(ThriftMasterData.Robot robot)
        {
            // Array.FindIndex returns -1 when the robot's family is not in this deck.
            return Array.FindIndex(_model.RobotFamilyIds, x => x == robot.FamilyId);
        }

        public int GetPilotSlot(ThriftMasterData.Pilot pilot)
        {
            // Matched against PilotIds by the pilot's FamilyId; -1 means the pilot is not in the
            // deck.
            return Array.FindIndex(_model.PilotIds, x => x == pilot.FamilyId);
        }

        public void SwapRobot(int slotA, int slotB)
        {
            _model.SwapRobot(slotA, slotB);
            // Re-running SetModel rebuilds the dictionaries and totals for the new order and
            // notifies views.
            SetModel(_model);
        }

        public void SwapPilot(int slotA, int slotB)
        {
            _model.SwapPilot(slotA, slotB);
            SetModel(_model);
        }

        /// <summary>
        /// These return the model's own dictionaries, which are cleared and refilled on every
        /// SetModel.
        /// </summary>
        public Dictionary<int, GamerRobot> Robots { get { return _robots; } }
        public Dictionary<int, GamerPilot> Pilots { get { return _pilots; } }

        public Dictionary<int, FilteredStats> Stats { get { return _stats; } }
    }

    public class AttackDeckView : BaseDeckView<Text>
    {
        [SerializeField] private string _format = "{0:n0}";

        public AttackDeckView(){}

        protected override void OnAllChecked(DeckModel model)
        {
            // {0:n0} formats with group separators and no decimals, so 12345.6 shows as 12,346 in
            // an English-style culture.
            _uiComponent.text	= String.Format(_format, model.Attack);
        }

        protected override void OnModelNotChecked(DeckModel model)
        {
            // Shows the current Attack, which FillStats reset to 0 if the deck was set to null.
            _uiComponent.text = String.Format(_format, model.Attack);
        }
    }

    public abstract class BaseDeckView : SingleEventView<DeckModel>
    {
        protected BaseDeckView(){}

        protected override bool CheckModel(DeckModel model)
        {
            if(!base.CheckModel(model)) return false;
            // Views read the deck's per-slot data, so a model without a deck fails the check.
            if(model.Deck == null) return false;

            return true;
        }
    }

    public abstract class BaseDeckView<V> : SingleEventView<V, DeckModel> where V : UnityEngine.EventSystems.UIBehaviour
    {
        protected BaseDeckView() { }

        protected override bool CheckModel(DeckModel model)
        {
            if (!base.CheckModel(model)) return false;
            if (model.Deck == null) return false;

            return true;
        }
    }

    public class FormationDeckView : BaseDeckView
    {
        [SerializeField] private GamerRobotModel    _robot1;
        [SerializeField] private GamerPilotModel    _pilot1;

        [SerializeField] private GamerRobotModel    _robot2;
        [SerializeField] private GamerPilotModel    _pilot2;

        [SerializeField] private GamerRobotModel    _robot3;
        [SerializeField] private GamerPilotModel    _pilot3;

        [SerializeField] private GamerRobotModel    _robot4;
        [SerializeField] private GamerPilotModel    _pilot4;

        [SerializeField] private GamerRobotModel    _robot5;
        [SerializeField] private GamerPilotModel    _pilot5;

        [SerializeField] private FilteredStatsModel _stats1;
        [SerializeField] private FilteredStatsModel _stats2;
        [SerializeField] private FilteredStatsModel _stats3;
        [SerializeField] private FilteredStatsModel _stats4;
        [SerializeField] private FilteredStatsModel _stats5;

        [SerializeField] private Text _position1;
        [SerializeField] private Text _position2;
        [SerializeField] private Text _position3;
        [SerializeField] private Text _position4;
        [SerializeField] private Text _position5;

        [SerializeField] private Button _button1;
        [SerializeField] private Button _button2;
        [SerializeField] private Button _button3;
        [SerializeField] private Button _button4;
        [SerializeField] private Button _button5;

        [SerializeField] private Button _robotButton1;
        [SerializeField] private Button _robotButton2;
        [SerializeField] private Button _robotButton3;
        [SerializeField] private Button _robotButton4;
        [SerializeField] private Button _robotButton5;

        [SerializeField] private Button _pilotButton1;
        [SerializeField] private Button _pilotButton2;
        [SerializeField] private Button _pilotButton3;
        [SerializeField] private Button _pilotButton4;
        [SerializeField] private Button _pilotButton5;

        private GamerRobotModel[] _robots;
        private GamerPilotModel[] _pilots;
        private FilteredStatsModel[] _stats;
        private Text[] _positionText;
        private Button[] _actionButton;
        private Button[] _pilotActionButton;
        private Button[] _robotActionButton;

        public FormationDeckView() { }

        protected override void Awake()
        {
            base.Awake();
            // The five serialized per-slot references are packed into arrays indexed by slot 0 to
            // 4; base.Awake runs first.
            _robots = new[] {_robot1, _robot2, _robot3, _robot4, _robot5 };
            _pilots = new[] {_pilot1, _pilot2, _pilot3, _pilot4, _pilot5 };
            _stats = new[] { _stats1, _stats2, _stats3, _stats4, _stats5 };
            _positionText = new[] { _position1, _position2, _position3, _position4, _position5 };
            _actionButton = new[] { _button1, _button2, _button3, _button4, _button5 };
            _pilotActionButton = new[] { _pilotButton1, _pilotButton2, _pilotButton3, _pilotButton4, _pilotButton5 };
            _robotActionButton = new[] { _robotButton1, _robotButton2, _robotButton3, _robotButton4, _robotButton5 };
        }

        protected override void OnAllChecked(DeckModel model)
        {
            // The arrays hold five entries, so the deck's dictionaries must have at most five
            // slots.
            for (int i = 0; i < _model.Robots.Count; i++)
            {
                _robots[i].SetModel(_model.Robots[i]);

                // Set drag and drop slot
                var robotDrop = _robots[i].GetComponentInChildren<RobotDropHandler>();
                // The drop handler under the slot's robot view is told its slot index so a drop
                // targets that position.
                robotDrop.Slot = i;
            }

            for (int i = 0; i < _model.Pilots.Count; i++)
            {
                _pilots[i].SetModel(_model.Pilots[i]);

                // Set drag and drop slot
                var pilotDrop = _robots[i].GetComponentInChildren<PilotDropHandler>();
                pilotDrop.Slot = i;
            }

            for (int i = 0; i < _model.Stats.Count; i++)
            {
                    _stats[i].SetModel(_model.Stats[i]);
            }

            for (int i = 0; i < _positionText.Length; i++)
            {
                // Labels are 1-based: slot 0 shows "1", slot 4 shows "5".
                _positionText[i].text = String.Format("{0}", i + 1);
            }

            for (int i = 0; i < _actionButton.Length; i++)
            {
                // The loop variable is copied so each listener captures its own slot; a closure
                // over i would see its final value, 5, for every button.
                var slot = i;
                // Old listeners are removed so repeated updates leave one handler per button.
                _actionButton[i].onClick.RemoveAllListeners();
                _actionButton[i].onClick.AddListener(() => model.InvokeConfigureAction(slot));
            }

            for (int i = 0; i < _pilotActionButton.Length; i++)
            {
                var slot = i;
                _pilotActionButton[i].onClick.RemoveAllListeners();
                _pilotActionButton[i].onClick.AddListener(() => model.InvokeConfigureAction(slot));
            }

            for (int i = 0; i < _robotActionButton.Length; i++)
            {
                var slot = i;
                _robotActionButton[i].onClick.RemoveAllListeners();
                _robotActionButton[i].onClick.AddListener(() => model.InvokeConfigureAction(slot));
            }
        }

        protected override void OnModelNotChecked(DeckModel model)
        {
            // Every slot's child model is cleared, across all five positions, regardless of the
            // deck's size.
            for (int i = 0; i < _robots.Length; i++)
            {
                _robots[i].SetModel(null);
            }

            for (int i = 0; i < _pilots.Length; i++)
            {
                _pilots[i].SetModel(null);
            }

            for (int i = 0; i < _stats.Length; i++)
            {
                _stats[i].SetModel(null);
            }
        }
    }

    public class HPDeckView : BaseDeckView<Text>
    {
        [SerializeField] private string _format = "{0:n0}";

        public HPDeckView() { }

        protected override void OnAllChecked(DeckModel model)
        {
            _uiComponent.text	= String.Format(_format, model.HP);
        }

        protected override void OnModelNotChecked(DeckModel model)
        {
            _uiComponent.text = String.Format(_format, model.HP);
        }
    }

    public class TotalStrengthDeckView : BaseDeckView<Text>
    {
        [SerializeField] private string _format = "{0:n0}";

        public TotalStrengthDeckView() { }

        protected override void OnAllChecked(DeckModel model)
        {
            _uiComponent.text = String.Format(_format, model.TotalStrength);
        }

        protected override void OnModelNotChecked(DeckModel model)
        {
            // Writes 0 directly, since FillStats does not reset TotalStrength when the deck is
            // null.
            _uiComponent.text = String.Format(_format, 0);
        }
    }
}
