using System;
using System.Collections.Generic;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Presentation.Battle.ATB;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// The state of the battle scene that its views follow: the battle, its board, the phase of
    /// the battle flow, the participant in focus and the battle's time scale. Listeners are told
    /// once, when the scene controller is set; later changes come through FocusChanged or are read
    /// when needed.
    /// </summary>
    public class BattleSceneModel : MonoEventModel<BattleSceneModel>
    {
        /// <summary>
        /// The phases of a battle, in the order they come.
        /// </summary>
        public enum BattleFlowState
        {
            Beginning,
            Battlefield,
            OperationPhase,
            ExecutionPhase,
            EndOfBattle
        }

        private BattleSceneController _controller;
        private IBattleParticipant _focus;

        /// <summary>
        /// Raised with the new focus when it changes (null when nothing is focused).
        /// </summary>
        public event Action<IBattleParticipant> FocusChanged;

        public override bool IsEmpty
        {
            get
            {
                return _controller == null || _controller.Battle == null;
            }
        }

        public BattleSceneController Controller
        {
            get
            {
                return _controller;
            }
        }

        public Domain.Battle.Battle Battle
        {
            get
            {
                return _controller != null ? _controller.Battle : null;
            }
        }

        /// <summary>
        /// The board of the battle, set once the battlefield is built.
        /// </summary>
        public BoardModel BoardModel { get; set; }

        public BattleFlowState CurrentBattlePhase { get; set; }

        /// <summary>
        /// Where the camera looks while no participant is in focus (the enemies of a new wave).
        /// </summary>
        public IEnumerable<Vector3> FocusPoints { get; set; }

        /// <summary>
        /// The participant in focus (the one whose turn it is). Setting another one raises
        /// FocusChanged.
        /// </summary>
        public IBattleParticipant Focus
        {
            get
            {
                return _focus;
            }
            set
            {
                if (_focus == value)
                {
                    return;
                }
                _focus = value;
                if (FocusChanged != null)
                {
                    FocusChanged(_focus);
                }
            }
        }

        /// <summary>
        /// The body of the participant in focus, or null.
        /// </summary>
        public IBodyComponent FocusBodyComponent
        {
            get
            {
                return _focus != null ? _focus.GetComponent<IBodyComponent>() : null;
            }
        }

        private double _timeScale = 1d;

        /// <summary>
        /// The speed the battle runs at; the scene puts it back on the engine's time after a pause.
        /// </summary>
        public double TimeScale
        {
            get
            {
                return _timeScale;
            }
            set
            {
                _timeScale = value;
                Time.timeScale = (float)_timeScale;
            }
        }

        /// <summary>
        /// Back to normal speed.
        /// </summary>
        public void ResetTimeScale()
        {
            TimeScale = 1d;
        }

        /// <summary>
        /// Set by the battle scene once its battle is set up; listeners are told.
        /// </summary>
        public void SetModel(BattleSceneController controller)
        {
            _controller = controller;
            RaiseEvent(this);
        }
    }
}
