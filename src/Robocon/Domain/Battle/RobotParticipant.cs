using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using BridaFen.Concurrency;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// A robot in a live battle: a player's robot with its pilot, a wave enemy, or a robot made
    /// from given stats. Its components are called in order of priority, highest first, and in the
    /// order they were added for equal priorities.
    /// </summary>
    /// <remarks>
    /// Health is kept without the HP filters and shown through them, rounded up. At 0 health the
    /// robot is dying while its components react to the death (a death skill may still revive it);
    /// once they are done it is dead and Died is raised. It gains one point of skill gauge at the
    /// start of each of its turns, up to the gauge of its costliest skill, and a robot skill spends
    /// its gauge when used.
    /// </remarks>
    public class RobotParticipant : IBattleParticipant
    {
        private readonly FilteredStats _stats;
        private readonly int _teamId;
        private int _slot;
        private readonly CompletePilot _pilot;
        private readonly GamerRobot _gamerRobot;
        private readonly WaveEnemy _waveEnemy;
        private readonly bool _isBoss;
        private readonly int _maxSkillGauge;
        private ThriftMasterData.Robot _robot;

        private readonly List<KeyValuePair<Type, IBattleParticipantComponent>> _components;
        private readonly HashSet<IBattleParticipantComponent> _setUpComponents;

        private IBattleSimulation _simulation;
        private ITurnObject _turn;
        private IConcurrencyContext _concurrencyContext;
        private bool _isExecuting;

        private float _remainingHealth;
        private int _skillGauge;
        private int _damageDealt;
        private bool _isDying;
        private bool _isDead;

        private IRobotSkill _attackSkill;
        private IRobotSkill _normalSkill;
        private IRobotSkill _superSkill;
        private ISkill[] _skills;
        private IPilotSkill[] _pilotSkills;
        private SkillEffectFlags _skillEffectMask;

        /// <summary>
        /// A player's robot; the pilot may be null.
        /// </summary>
        public RobotParticipant(int teamId, int slot, GamerRobot robot, CompletePilot pilot, int startingGauge)
            : this(teamId, slot, new GamerRobotStats(robot), pilot, startingGauge, robot, null, false)
        {
        }

        /// <summary>
        /// A robot made from the given stats, as the debug battles do; the pilot may be null.
        /// </summary>
        public RobotParticipant(int teamId, int slot, IRobotStats stats, CompletePilot pilot, int startingGauge)
            : this(teamId, slot, stats, pilot, startingGauge, null, null, false)
        {
        }

        /// <summary>
        /// A wave enemy, without pilot. Its slot is the place the team is given it at.
        /// </summary>
        public RobotParticipant(int teamId, WaveEnemy enemy)
            : this(teamId, -1, new EnemyRobotStats(enemy), null, 0, null, enemy, enemy.IsBoss)
        {
        }

        private RobotParticipant(int teamId, int slot, IRobotStats stats, CompletePilot pilot, int startingGauge, GamerRobot gamerRobot, WaveEnemy waveEnemy, bool isBoss)
        {
            if (stats == null)
                throw new ArgumentNullException("stats");

            _teamId = teamId;
            _slot = slot;
            _stats = new FilteredStats(stats);
            _pilot = pilot;
            _gamerRobot = gamerRobot;
            _waveEnemy = waveEnemy;
            _isBoss = isBoss;

            _components = new List<KeyValuePair<Type, IBattleParticipantComponent>>();
            _setUpComponents = new HashSet<IBattleParticipantComponent>();
            _skills = new ISkill[0];
            _pilotSkills = new IPilotSkill[0];

            var robotSkills = stats.RobotSkills;
            _maxSkillGauge = robotSkills == null ? 0 : robotSkills.Select(s => s.gauge).DefaultIfEmpty(0).Max();
            _skillGauge = Mathf.Clamp(startingGauge + _stats.InitSkillGauge, 0, _maxSkillGauge);
            _remainingHealth = _stats.HpStat.BaseValue;
        }

        #region Events

        public event Action<int> RemainingHealthChanged;
        public event Action Died;
        public event Action<IDamageInfo> DamageReceived;
        public event Action<IDamageInfo> DamageGranted;
        public event Action<int> HealReceived;
        public event Action Dodged;
        public event Action Countered;
        public event Action ComboAttacked;
        public event Action<int> DamageDealtChanged;
        public event Action<int> SkillGaugeChanged;

        #endregion

        #region Properties

        public IBattleSimulation Simulation { get { return _simulation; } }

        public IFilteredStats Stats { get { return _stats; } }

        public int TeamID { get { return _teamId; } }

        /// <summary>
        /// -1 for a wave enemy until its team places it.
        /// </summary>
        public int Slot { get { return _slot; } }

        public ITurnObject Turn { get { return _turn; } }

        public IConcurrencyContext ConcurrencyContext { get { return _concurrencyContext; } }

        public IEnumerable<ISkill> Skills { get { return _skills; } }

        public IEnumerable<IPilotSkill> PilotSkills { get { return _pilotSkills; } }

        public IRobotSkill AttackSkill { get { return _attackSkill; } }

        public IRobotSkill NormalSkill { get { return _normalSkill; } }

        public IRobotSkill SuperSkill { get { return _superSkill; } }

        public SkillEffectFlags SkillEffectMask { get { return _skillEffectMask; } }

        /// <summary>
        /// Kept between 0 and MaxSkillGauge.
        /// </summary>
        public int SkillGauge
        {
            get { return _skillGauge; }
            set
            {
                var gauge = Mathf.Clamp(value, 0, _maxSkillGauge);
                if (gauge == _skillGauge)
                    return;
                _skillGauge = gauge;
                if (SkillGaugeChanged != null)
                    SkillGaugeChanged(_skillGauge);
            }
        }

        /// <summary>
        /// The gauge of the robot's costliest skill.
        /// </summary>
        public int MaxSkillGauge { get { return _maxSkillGauge; } }

        public int RemainingHealth
        {
            get { return Mathf.CeilToInt(_stats.HpStat.Filters.Filter(_remainingHealth)); }
            private set { _remainingHealth = StatCalc.CalculateRemainingHealth(_stats, _remainingHealth, value); }
        }

        public float RemainingHealthPercentage
        {
            get { return _stats.Hp == 0 ? 0 : (float)RemainingHealth / _stats.Hp; }
        }

        public bool IsDead { get { return _isDead; } }

        public bool IsDying { get { return _isDying; } }

        public bool IsBoss { get { return _isBoss; } }

        public int DamageDealt { get { return _damageDealt; } }

        /// <summary>
        /// The robot's master record; for a robot made from stats it is looked up by RobotID, and
        /// null when master data does not know it.
        /// </summary>
        public ThriftMasterData.Robot Robot
        {
            get
            {
                if (_robot == null)
                {
                    if (_gamerRobot != null)
                        _robot = _gamerRobot.Master;
                    else if (_waveEnemy != null)
                        _robot = _waveEnemy.Master;
                    else
                    {
                        var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
                        if (masterData != null && masterData.Robot != null)
                            masterData.Robot.TryGetValue(_stats.RobotID, out _robot);
                    }
                }
                return _robot;
            }
        }

        public CompletePilot Pilot { get { return _pilot; } }

        public int OsVersion
        {
            get
            {
                if (_gamerRobot != null)
                    return _gamerRobot.OSVer;
                if (_waveEnemy != null)
                    return _waveEnemy.OsVer;
                return 1;
            }
        }

        public GamerRobot DEPRECATED_Gamer { get { return _gamerRobot; } }

        public WaveEnemy DEPRECATED_WaveEnemy { get { return _waveEnemy; } }

        /// <summary>
        /// True for the robots of the player's team.
        /// </summary>
        public bool IsPlayerRobot
        {
            get { return _teamId == (_simulation != null ? _simulation.PlayerTeamID : BridaFen.Robocon.Domain.Battle.TeamID.Ally); }
        }

        /// <summary>
        /// Health and skill gauge to carry into another battle, as survival does; setting it
        /// restores them, and a robot saved with no health starts dead.
        /// </summary>
        public RobotInfo Summary
        {
            get
            {
                var robot = Robot;
                return new RobotInfo
                {
                    ID = robot != null ? robot.FamilyId : _stats.RobotID,
                    HP = RemainingHealth,
                    SkillGauge = SkillGauge
                };
            }
            set
            {
                if (value == null)
                    return;
                var hp = Mathf.CeilToInt(value.HP);
                RemainingHealth = Math.Max(0, hp);
                _isDead = hp <= 0;
                SkillGauge = value.SkillGauge;
            }
        }

        #endregion

        /// <summary>
        /// Gives a wave enemy its slot; called by its team.
        /// </summary>
        internal void AssignSlot(int slot)
        {
            if (_slot >= 0)
                throw new InvalidOperationException(string.Format("{0} already has a slot", this));
            _slot = slot;
        }

        #region Battle flow

        /// <summary>
        /// Makes the attack skill from the stats, the normal and super skills from the robot's
        /// skills, and the pilot skills from the pilot's unlocked skills, or from the stats for a
        /// robot without pilot.
        /// </summary>
        public void SetupSkills(ISkillFactory skillFactory)
        {
            if (skillFactory == null)
                throw new ArgumentNullException("skillFactory");

            var self = new ParticipantRef(_teamId, _slot);
            var attackModel = _stats.AttackSkill;
            _attackSkill = attackModel != null ? skillFactory.Create(self, attackModel) : null;

            var robotSkills = (_stats.RobotSkills ?? Enumerable.Empty<RobotSkillModel>()).ToArray();
            var normalModel = robotSkills.FirstOrDefault(s => s.type == SkillType.NormalSkill);
            var superModel = robotSkills.FirstOrDefault(s => s.type == SkillType.SuperSkill);
            _normalSkill = normalModel != null ? skillFactory.Create(self, normalModel) : null;
            _superSkill = superModel != null ? skillFactory.Create(self, superModel) : null;

            _skills = new ISkill[] { _attackSkill, _normalSkill, _superSkill }.Where(s => s != null).ToArray();
            _pilotSkills = GetPilotSkillModels().Select(m => skillFactory.Create(self, m)).ToArray();
            _skillEffectMask = _skills.Concat(_pilotSkills.Cast<ISkill>())
                .Aggregate(SkillEffectFlags.None, (mask, s) => mask | s.SkillEffectMask);
        }

        private IEnumerable<PilotSkillModel> GetPilotSkillModels()
        {
            if (_pilot == null)
                return _stats.PilotSkills ?? Enumerable.Empty<PilotSkillModel>();
            if (_pilot.Skills == null)
                return Enumerable.Empty<PilotSkillModel>();

            var grade = _pilot.MasterPilot != null ? _pilot.MasterPilot.Grade : int.MaxValue;
            return _pilot.Skills.Values
                .Where(s => s != null && s.PilotSkill != null && grade >= s.PilotSkill.ReqGrade)
                .Select(s => new PilotSkillModel(s.PilotSkill, s.Level))
                .ToArray();
        }

        /// <summary>
        /// Joins the simulation for a wave: the turn is the one the turn order gave it, and a null
        /// context is replaced by one of the participant's own. Components added earlier are set
        /// up now.
        /// </summary>
        public void Setup(IBattleSimulation simulation, ITurnObject turn, IConcurrencyContext concurrencyContext)
        {
            if (simulation == null)
                throw new ArgumentNullException("simulation");

            DetachTurn();
            _simulation = simulation;
            _turn = turn;
            if (_turn != null)
            {
                _turn.Began += HandleTurnBegan;
                _turn.Ended += HandleTurnEnded;
            }

            var context = concurrencyContext ?? new OwnConcurrencyContext(ToString());
            if (_concurrencyContext != null && _concurrencyContext != context)
                _concurrencyContext.Dispose();
            _concurrencyContext = context;

            foreach (var component in SortedComponents())
                SetupComponent(component);
        }

        /// <summary>
        /// Leaves the simulation: the components are torn down and dropped.
        /// </summary>
        public void Teardown()
        {
            DetachTurn();
            _isExecuting = false;
            ClearComponents();
            _simulation = null;
        }

        public void StartExecution()
        {
            if (_isExecuting)
                return;
            _isExecuting = true;
            foreach (var component in SortedComponents())
                Call(component, c => c.OnStartExecution());
        }

        public void Pause()
        {
            foreach (var component in SortedComponents())
                Call(component, c => c.OnPause());
        }

        public void UnPause()
        {
            foreach (var component in SortedComponents())
                Call(component, c => c.OnUnPause());
        }

        public void StopExecution()
        {
            if (!_isExecuting)
                return;
            _isExecuting = false;
            foreach (var component in SortedComponents())
                Call(component, c => c.OnStopExecution());
        }

        private void HandleTurnBegan()
        {
            SkillGauge = SkillGauge + 1;
            foreach (var component in SortedComponents())
                Call(component, c => c.OnTurnBegan());
        }

        private void HandleTurnEnded()
        {
            foreach (var component in SortedComponents())
                Call(component, c => c.OnTurnEnded());
        }

        private void DetachTurn()
        {
            if (_turn == null)
                return;
            _turn.Began -= HandleTurnBegan;
            _turn.Ended -= HandleTurnEnded;
            _turn = null;
        }

        #endregion

        #region Health

        /// <summary>
        /// Ignored once dead. Damage that takes the health to 0 starts the death.
        /// </summary>
        public void ReceiveDamage(IDamageInfo damage)
        {
            if (damage == null)
                throw new ArgumentNullException("damage");
            if (_isDead)
                return;

            var before = RemainingHealth;
            RemainingHealth = Math.Max(0, before - damage.GetTotalDamage());
            var after = RemainingHealth;

            if (DamageReceived != null)
                DamageReceived(damage);
            if (after != before && RemainingHealthChanged != null)
                RemainingHealthChanged(after);

            if (after <= 0 && !_isDying)
                Die();
        }

        public void GrantDamage(IDamageInfo damage)
        {
            if (damage == null)
                throw new ArgumentNullException("damage");

            _damageDealt += damage.GetTotalDamage();
            if (DamageGranted != null)
                DamageGranted(damage);
            if (DamageDealtChanged != null)
                DamageDealtChanged(_damageDealt);
        }

        /// <summary>
        /// Ignored once dead; health never goes above Hp. A dying robot healed back above 0
        /// survives.
        /// </summary>
        public void ReceiveHeal(int hp)
        {
            if (_isDead)
                return;

            var before = RemainingHealth;
            RemainingHealth = Math.Min(_stats.Hp, before + Math.Max(0, hp));
            var after = RemainingHealth;

            if (HealReceived != null)
                HealReceived(hp);
            if (after != before && RemainingHealthChanged != null)
                RemainingHealthChanged(after);
        }

        public void Dodge()
        {
            if (Dodged != null)
                Dodged();
        }

        public void Counter()
        {
            if (Countered != null)
                Countered();
        }

        public void RecieveComboAttack()
        {
            if (ComboAttacked != null)
                ComboAttacked();
        }

        /// <summary>
        /// Each component reacts to the death in turn and calls back; then the robot is dead unless
        /// it was healed meanwhile.
        /// </summary>
        private void Die()
        {
            _isDying = true;
            CallbackHelper.ChainCallbacks<IBattleParticipantComponent>(SortedComponents(), (component, next) =>
            {
                bool called = false;
                Action once = () =>
                {
                    if (called)
                        return;
                    called = true;
                    next();
                };
                try
                {
                    component.OnDeath(once);
                }
                catch (Exception error)
                {
                    Debug.LogException(error);
                    once();
                }
            }, FinishDying);
        }

        private void FinishDying()
        {
            _isDying = false;
            if (RemainingHealth > 0)
                return;

            _isDead = true;
            if (Died != null)
                Died();
        }

        #endregion

        #region Components

        public T GetComponent<T>() where T : class, IBattleParticipantComponent
        {
            var key = typeof(T);
            foreach (var entry in _components)
                if (entry.Key == key)
                    return (T)entry.Value;
            foreach (var entry in _components)
            {
                var typed = entry.Value as T;
                if (typed != null)
                    return typed;
            }
            return null;
        }

        /// <summary>
        /// The component is set up at once when the participant is, and started when it runs. One
        /// added under the same type before is torn down and replaced in its place.
        /// </summary>
        public T AddComponent<T>(T component) where T : class, IBattleParticipantComponent
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var key = typeof(T);
            var index = _components.FindIndex(e => e.Key == key);
            if (index >= 0)
            {
                var old = _components[index].Value;
                _components[index] = new KeyValuePair<Type, IBattleParticipantComponent>(key, component);
                if (old != component)
                    DropComponent(old);
            }
            else
            {
                _components.Add(new KeyValuePair<Type, IBattleParticipantComponent>(key, component));
            }

            if (_simulation != null)
                SetupComponent(component);
            if (_isExecuting)
                Call(component, c => c.OnStartExecution());
            return component;
        }

        public void RemoveComponent<T>() where T : class, IBattleParticipantComponent
        {
            var key = typeof(T);
            var index = _components.FindIndex(e => e.Key == key);
            if (index < 0)
                return;
            var component = _components[index].Value;
            _components.RemoveAt(index);
            DropComponent(component);
        }

        public void ClearComponents()
        {
            var components = _components.Select(e => e.Value).ToArray();
            _components.Clear();
            foreach (var component in components)
                DropComponent(component);
        }

        private void SetupComponent(IBattleParticipantComponent component)
        {
            if (_setUpComponents.Contains(component))
                return;
            _setUpComponents.Add(component);
            Call(component, c => c.Setup(this));
        }

        /// <summary>
        /// Stops and tears down a component leaving the participant.
        /// </summary>
        private void DropComponent(IBattleParticipantComponent component)
        {
            if (_components.Any(e => e.Value == component))
                return;
            if (_isExecuting)
                Call(component, c => c.OnStopExecution());
            if (_setUpComponents.Remove(component))
                Call(component, c => c.Teardown());
        }

        /// <summary>
        /// Highest priority first; equal priorities keep the order of adding.
        /// </summary>
        private IBattleParticipantComponent[] SortedComponents()
        {
            return _components.Select(e => e.Value).OrderByDescending(c => c.Priority).ToArray();
        }

        /// <summary>
        /// A failing component is logged and does not stop the others.
        /// </summary>
        private static void Call(IBattleParticipantComponent component, Action<IBattleParticipantComponent> action)
        {
            try
            {
                action(component);
            }
            catch (Exception error)
            {
                Debug.LogException(error);
            }
        }

        #endregion

        /// <summary>
        /// Made from the team and slot, like ParticipantRef's, so sets of participants are walked
        /// in the same order on every run and a seed always replays the same battle. Equality stays
        /// by reference.
        /// </summary>
        public override int GetHashCode()
        {
            return _teamId << 16 | _slot & 0xffff;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1} {2}", _teamId, _slot, _stats.Name);
        }

        /// <summary>
        /// The context a participant uses when the battle gives it none: each coroutine runs to
        /// its end as soon as it is started.
        /// </summary>
        private class OwnConcurrencyContext : IConcurrencyContext
        {
            private bool _disposed;

            public OwnConcurrencyContext(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            public void StartCoroutine(IEnumerator coroutine, Action<Exception> callback = null)
            {
                if (_disposed)
                    throw new ObjectDisposedException(Name);

                Exception error = null;
                try
                {
                    while (coroutine.MoveNext())
                    {
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                if (callback != null)
                    callback(error);
            }

            public void Dispose()
            {
                _disposed = true;
            }
        }
    }
}
