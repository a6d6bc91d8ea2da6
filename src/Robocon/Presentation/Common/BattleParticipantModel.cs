/*
 * Wraps one IBattleParticipant for the UI and relays its health, death and skill-effect changes as
 * events of its own. SetModel swaps the participant: it unhooks the old one, hooks the new one and
 * pushes the new one's gamer, wave-enemy, robot and pilot data into optional child models. When
 * none of those exist it falls back to master-data robot and skill rows, and finally it raises the
 * model's own update event. Most pass-through properties dereference the participant, so they are
 * only usable while IsEmpty is false.
 */
using ThriftMasterData;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using System.Collections.Generic;

namespace BridaFen.Robocon.Presentation.Common
{
    public class BattleParticipantModel : MonoEventModel<BattleParticipantModel>
    {
        /// <summary>
        /// The child models below are all optional, and each Update method skips its target when
        /// the field is unassigned.
        /// </summary>
        [UnityEngine.SerializeField]
        GamerRobotModel _gamerRobot;

        [UnityEngine.SerializeField]
        RobotBodyModel _demoRobot;

        [UnityEngine.SerializeField]
        RobotSkillModel _demoSkill;

        [UnityEngine.SerializeField]
        WaveEnemyModel _waveEnemy;

        [UnityEngine.SerializeField]
        CompletePilotModel _completePilot;

        [UnityEngine.SerializeField]
        RobotBodyModel _robot;

        IBattleParticipant _model;

        /// <summary>
        /// This value is set only through SetMax and is untouched by SetModel, so it survives
        /// participant swaps.
        /// </summary>
        int _maxDamage;

        #region Private Events

        /// <summary>
        /// This private relay is fed by OnRemainingHealthChanged, so subscribers stay attached to
        /// this model and keep receiving updates from whichever participant is current.
        /// </summary>
        event System.Action<int> _remainingHealthChanged;

        #endregion

        #region Public Events

        public event System.Action<int> RemainingHealthChanged
        {
            add { _remainingHealthChanged += value; }
            remove { _remainingHealthChanged -= value; }
        }

        public event System.Action Died
        {
            // Unlike RemainingHealthChanged, handlers attach straight to the current participant,
            // so they stay with that participant after a swap, and Participant must be set when
            // adding or removing them.
            add { Participant.Died += value; }
            remove { Participant.Died -= value; }
        }

        public event System.Action<ISkillEffect> ActiveEffectApplied;
        public event System.Action<ISkillEffect> ActiveEffectRefreshed;
        public event System.Action<ISkillEffect> ActiveEffectRemoved;
        public event System.Action<IEnumerable<ISkillEffect>> ActiveEffectsChanged;
        #endregion

        public override bool IsEmpty
        {
            // Empty means that no participant is bound, and SetModel(null) returns the model to
            // this state.
            get { return _model == null; }
        }

        public void SetMax(int max)
        {
            _maxDamage = max;
        }

        public void SetModel(IBattleParticipant participant)
        {
            // The old participant is unhooked first so it stops driving this model's events, which
            // means passing the same participant again leaves one subscription rather than two.
            if(_model != null)
            {
                _model.RemainingHealthChanged -= OnRemainingHealthChanged;
                TeardownSkillEffectChangeHandlers();
            }
            if(participant == null)
            {
                // Clearing passes null to the four child models and still raises the update event,
                // so views can react to the empty state.
                _model = null;

                UpdateGamer(null);
                UpdateWaveEnemy(null);
                UpdateRobot(null);
                UpdateCompletePilot(null);

                RaiseEvent(this);
                return;
            }

            _model = participant;
            _model.RemainingHealthChanged += OnRemainingHealthChanged;
            // Setup replays the participant's existing effects as Applied events before the update
            // event below is raised.
            SetupSkillEffectChangeHandlers();                

            // Sources that are null leave their child model as it was, and any single non-null
            // source suppresses the master-data fallback.
            var hasMasterData = false;
            if (_model.DEPRECATED_Gamer != null)
            {
                UpdateGamer(_model.DEPRECATED_Gamer);
                hasMasterData = true;
            }
            if (_model.DEPRECATED_WaveEnemy != null)
            {
                UpdateWaveEnemy(_model.DEPRECATED_WaveEnemy);
                hasMasterData = true;
            }
            if(_model.Robot != null)
            {
                UpdateRobot(_model.Robot);
                hasMasterData = true;
            }
            if (_model.Pilot != null)
            {
                UpdateCompletePilot(_model.Pilot);
                hasMasterData = true;
            }
            
            if (!hasMasterData)
            {
                // In the fallback, the robot row is found by the stats' RobotID and the skill row
                // by the normal skill's Id, each only when the key exists, and the skill is bound
                // at the participant's skill level.
                var masterData = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();

                var robotId = _model.Stats.RobotID;
                if(masterData.Robot.ContainsKey(robotId))
                {
                    UpdateDemoRobot(masterData.Robot[robotId]);
                }
                var skillId = participant.NormalSkill.Id;
                var skillLevel = participant.NormalSkill.Level;
                if(masterData.RobotSkill.ContainsKey(skillId))
                {
                    UpdateDemoSkill(masterData.RobotSkill[skillId], skillLevel);
                }
            }

            // The event is raised last so that listeners see the fully bound child models.
            RaiseEvent(this);
        }

        void UpdateCompletePilot(CompletePilot completePilot)
        {
            if (_completePilot == null)
            {
                return;
            }
            _completePilot.SetModel(completePilot);
        }

        void UpdateGamer(GamerRobot gamer)
        {
            if (_gamerRobot == null)
            {
                return;
            }
            _gamerRobot.SetModel(gamer);
        }

        void UpdateRobot(Robot robot)
        {
            if (_robot == null)
            {
                return;
            }
            _robot.SetModel(robot);
        }

        void UpdateWaveEnemy(WaveEnemy body)
        {
            if (_waveEnemy == null)
            {
                return;
            }
            _waveEnemy.SetModel(body);
        }

        void UpdateDemoRobot(Robot body)
        {
            if (_demoRobot == null)
            {
                return;
            }
            _demoRobot.SetModel(body);
        }

        void UpdateDemoSkill(ThriftMasterData.RobotSkill skill, int level)
        {
            if (_demoSkill == null)
            {
                return;
            }
            _demoSkill.SetModel(skill, level);
        }

        public IBattleParticipant Participant
        {
            get { return _model; }
        }

        /// <summary>
        /// Returns whatever the last SetMax call stored, which is 0 until SetMax is first called.
        /// </summary>
        public int MaxGroupDamage
        {
            get { return _maxDamage; }
        }

        public int TeamID
        {
            get { return _model.TeamID; }
        }

        public bool IsBoss
        {
            get { return _model.IsBoss; }
        }
      
        /// <summary>
        /// Remaining HP
        /// </summary>
        public int RemainingHealth
        {
            get { return _model.RemainingHealth; }
        }

        /// <summary>
        /// HP as a percentage
        /// </summary>
        public float RemainingHealthPercentage
        {
            // The value is passed through unchanged, and its range is whatever the participant
            // reports.
            get { return _model.RemainingHealthPercentage; }
        }

        public int MaxHealth
        {
            // The health bar and percent views use this as the slider maximum and as the divisor.
            get { return _model.Stats.Hp; }
        }

        void OnRemainingHealthChanged(int health)
        {
            // The null test skips raising the event when nothing is subscribed.
            if(_remainingHealthChanged != null)
            {
                _remainingHealthChanged(health);
            }
        }

        public ISkill NormalSkill
        {
            get { return _model.NormalSkill;  }
        }
        
        public ISkill SuperSkill
        {
            get { return _model.SuperSkill; }
        }

        public bool IsDead
        {
            // This reads through Participant, so calling it on an empty model throws a
            // NullReferenceException.
            get { return Participant.IsDead; }
        }

        public IEnumerable<ISkillEffect> ActiveEffects
        {
            get
            {
                // Returns null when the participant has no effect manager, and that null is what
                // ActiveEffectsChanged then carries.
                var effectManager = _model.GetComponent<ISkillEffectManager>();
                if (effectManager == null)
                {
                    return null;
                }
                return effectManager.ActiveEffects;
            }
        }

        private void SetupSkillEffectChangeHandlers()
        {
            var effectManager = _model.GetComponent<ISkillEffectManager>();
            if (effectManager == null)
            {
                return;
            }
            effectManager.SkillEffectApplied += OnActiveEffectApplied;
            effectManager.SkillEffectRefreshed += OnActiveEffectRefreshed;
            effectManager.SkillEffectRemoved += OnActiveEffectRemoved;

            // Each existing effect raises both an Applied event and an ActiveEffectsChanged event,
            // so three active effects give three of each.
            foreach (var effect in effectManager.ActiveEffects)
            {
                OnActiveEffectApplied(effect);
            }
        }

        private void TeardownSkillEffectChangeHandlers()
        {
            // Mirrors setup by detaching the three handlers from the manager that the participant
            // returns now.
            var effectManager = _model.GetComponent<ISkillEffectManager>();
            if (effectManager == null)
            {
                return;
            }
            effectManager.SkillEffectApplied -= OnActiveEffectApplied;
            effectManager.SkillEffectRefreshed -= OnActiveEffectRefreshed;
            effectManager.SkillEffectRemoved -= OnActiveEffectRemoved;
        }

        /// <summary>
        /// Each per-effect event is followed by ActiveEffectsChanged with the whole current list,
        /// so list listeners need not track single changes.
        /// </summary>
        private void OnActiveEffectApplied(ISkillEffect effect)
        {
            TriggerActiveEffectApplied(effect);
            TriggerActiveEffectsChanged(ActiveEffects);
        }

        private void OnActiveEffectRefreshed(ISkillEffect effect)
        {
            TriggerActiveEffectRefreshed(effect);
            TriggerActiveEffectsChanged(ActiveEffects);
        }

        private void OnActiveEffectRemoved(ISkillEffect effect)
        {
            TriggerActiveEffectRemoved(effect);
            TriggerActiveEffectsChanged(ActiveEffects);
        }

        private void TriggerActiveEffectApplied(ISkillEffect effect)
        {
            if(ActiveEffectApplied != null)
            {
                ActiveEffectApplied(effect);
            }
        }

        private void TriggerActiveEffectRefreshed(ISkillEffect effect)
        {
            if (ActiveEffectRefreshed != null)
            {
                ActiveEffectRefreshed(effect);
            }
        }

        private void TriggerActiveEffectRemoved(ISkillEffect effect)
        {
            if (ActiveEffectRemoved != null)
            {
                ActiveEffectRemoved(effect);
            }
        }

        private void TriggerActiveEffectsChanged(IEnumerable<ISkillEffect> effects)
        {
            if(ActiveEffectsChanged != null)
            {
                ActiveEffectsChanged(effects);
            }
        }
    }
}
