/*
 * Moves the battle camera by handing each LateUpdate tick to a strategy object. The strategy is
 * built when the scene model passes its checks and is picked by the inspector's strategy type.
 * Overview and focus configurations are swapped into the strategy as the model reports focus
 * changes, and a configuration missing from the inspector is loaded from Resources or created with
 * defaults. OnDestroy unsubscribes and tears the strategy down.
 */
namespace BridaFen.Robocon.Presentation.Battle
{
    using global::System;
    using BridaFen.Robocon.Presentation.Common;
    using global::UnityEngine;
    using global::UnityEngine.Serialization;
    using DiagnosticModule;
    using Logger = Common.Logger;

    [Inspect]
    public class BattleCamera : BaseBattleSceneView
    {
        public enum BattleCameraStrategyType
        {
            Default = 0,
            Vlad,
            ShowAllRobots,
            Heuristic,
            SportsView
        }

        Robocon.Domain.Battle.Battle _battle;
        /// <summary>
        /// The config currently pushed to the strategy; it is null until first read, when the
        /// getter falls back to the overview config.
        /// </summary>
        BattleCameraConfiguration _config;

        [SerializeField, FormerlySerializedAs("_config")] BattleCameraConfiguration _overviewConfig;
        [SerializeField] BattleCameraConfiguration _focusConfig;
        [SerializeField] BattleCameraStrategyType _strategyType;

        [Inspect] IBattleCameraStrategy _strategy;
        Robocon.Domain.Battle.IBattleParticipant _focus;

        BattleCameraConfiguration Config
        {
            get
            {
                if (_config == null)
                {
                    _config = OverviewConfig;
                }
                return _config;
            }
            set
            {
                // A same-reference assignment is ignored, so the strategy is only told about real
                // changes; before a strategy exists, only the field is stored.
                if (_config == value)
                {
                    return;
                }

                _config = value;
                if (_strategy != null)
                {
                    _strategy.Config = _config;
                }
            }
        }

        BattleCameraConfiguration OverviewConfig
        {
            get
            {
                if (_overviewConfig == null)
                {
                    // If no asset is found, a new instance is used, carrying the field defaults
                    // declared in BattleCameraConfiguration.
                    _overviewConfig = Resources.Load<BattleCameraConfiguration>("DefaultOverviewBattleCamera") ?? new BattleCameraConfiguration();
                }
                return _overviewConfig;
            }
        }

        BattleCameraConfiguration FocusConfig
        {
            get
            {
                if (_focusConfig == null)
                {
                    _focusConfig = Resources.Load<BattleCameraConfiguration>("DefaultFocusBattleCamera") ?? new BattleCameraConfiguration();
                }
                return _focusConfig;
            }
        }

        public Robocon.Domain.Battle.IBattleParticipant Focus
        {
            get { return _focus; }
            set
            {
                // A same-reference assignment returns before RefreshFocus, so re-reporting the
                // current focus does not reset the config.
                if (_focus == value)
                {
                    return;
                }
                _focus = value;
                if (_strategy != null)
                {
                    _strategy.Focus = _focus;
                }
                RefreshFocus();
            }
        }

        protected override void OnAllChecked(BattleSceneModel model)
        {
            _battle = model.Battle;

            IBattleCameraStrategy newStrategy = null;

            // SportsView and Default share one strategy; an enum value with no case leaves
            // newStrategy null and triggers the exception below.
            switch (_strategyType)
            {
                case BattleCameraStrategyType.Vlad:
                    newStrategy = new VladBattleCameraStrategy(transform);
                    break;
                case BattleCameraStrategyType.ShowAllRobots:
                    newStrategy = new ShowAllRobotsBattleCameraStrategy(transform);
                    break;
                case BattleCameraStrategyType.Heuristic:
                    newStrategy = new HeuristicBattleCameraStrategy(transform);
                    break;
                case BattleCameraStrategyType.SportsView:
                case BattleCameraStrategyType.Default:
                    newStrategy = new SportViewBattleCameraStrategy(transform);
                    break;
            }

            if (newStrategy == null)
            {
                throw new Exception(string.Format("Battle camera strategy associated with {0} not found!", _strategyType));
            }
            // The config is given before Setup so Setup can use it, and the focus is given after
            // Setup.
            newStrategy.Config = Config;
            newStrategy.Setup(_battle);
            newStrategy.Focus = Focus;

            _strategy = newStrategy;
            // On a first run, the getter above has already chosen the overview config, so this
            // returns early. On a later run, it replaces a leftover focus config and pushes the
            // overview config to the new strategy.
            Config = OverviewConfig;

            model.FocusChanged += HandleFocusChanged;
        }

        void OnDestroy()
        {
            // Unsubscribing before teardown stops a late focus change from reaching a strategy
            // that has been discarded.
            if (Model != null)
            {
                Model.FocusChanged -= HandleFocusChanged;
            }

            if (_strategy == null)
            {
                return;
            }
            _strategy.Teardown();
            _strategy = null;
            _battle = null;
        }

        void HandleFocusChanged(Robocon.Domain.Battle.IBattleParticipant focus)
        {
            Focus = focus;
        }

        void LateUpdate()
        {
            if (_strategy == null)
            {
                return;
            }
            _strategy.Tick(Time.deltaTime);
        }

        void RefreshFocus()
        {
            // No focus, or a focus on another team, gives the overview config. A player-team robot
            // with no normal skill gives the focus config. A player-team robot that has a normal
            // skill leaves the config unchanged.
            if (_focus == null || _focus.TeamID != Model.Battle.PlayerTeamID)
            {
                Config = OverviewConfig;
                return;
            }

            if (_focus.NormalSkill == null)
            {
                Config = FocusConfig;
                return;
            }
        }

        void HandleSkillReady(Robocon.Domain.Battle.Skills.ISkill skill)
        {
            RefreshFocus();
        }
    }
}
