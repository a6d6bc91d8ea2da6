using System;
using System.Collections.Generic;
using BridaFen.Concurrency;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Battle.Stats;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// A robot taking part in a battle: its stats, skills, health and turn, and the components that
    /// give it a body, an AI, effects and presentation.
    /// </summary>
    public interface IBattleParticipant
    {
        event Action<int> RemainingHealthChanged;

        /// <summary>
        /// Raised once the participant is dead, after its death reactions have run.
        /// </summary>
        event Action Died;

        event Action<IDamageInfo> DamageReceived;

        event Action<IDamageInfo> DamageGranted;

        event Action<int> HealReceived;

        event Action Dodged;

        event Action Countered;

        event Action ComboAttacked;

        event Action<int> DamageDealtChanged;

        event Action<int> SkillGaugeChanged;

        /// <summary>
        /// Null until Setup.
        /// </summary>
        IBattleSimulation Simulation { get; }

        IFilteredStats Stats { get; }

        int TeamID { get; }

        /// <summary>
        /// Position of the participant in its team; with TeamID it makes its ParticipantRef.
        /// </summary>
        int Slot { get; }

        ITurnObject Turn { get; }

        IConcurrencyContext ConcurrencyContext { get; }

        /// <summary>
        /// The attack, normal and super skills.
        /// </summary>
        IEnumerable<ISkill> Skills { get; }

        IEnumerable<IPilotSkill> PilotSkills { get; }

        IRobotSkill AttackSkill { get; }

        IRobotSkill NormalSkill { get; }

        IRobotSkill SuperSkill { get; }

        /// <summary>
        /// Union of the effect flags of all its skills.
        /// </summary>
        SkillEffectFlags SkillEffectMask { get; }

        int SkillGauge { get; set; }

        int MaxSkillGauge { get; }

        int RemainingHealth { get; }

        float RemainingHealthPercentage { get; }

        bool IsDead { get; }

        /// <summary>
        /// True while its death reactions run, before it is dead; a resurrection can still save it.
        /// </summary>
        bool IsDying { get; }

        bool IsBoss { get; }

        int DamageDealt { get; }

        ThriftMasterData.Robot Robot { get; }

        /// <summary>
        /// Null for a robot without a pilot.
        /// </summary>
        CompletePilot Pilot { get; }

        int OsVersion { get; }

        GamerRobot DEPRECATED_Gamer { get; }

        WaveEnemy DEPRECATED_WaveEnemy { get; }

        bool IsPlayerRobot { get; }

        void ReceiveDamage(IDamageInfo damage);

        void GrantDamage(IDamageInfo damage);

        void ReceiveHeal(int hp);

        void Dodge();

        void Counter();

        void RecieveComboAttack();

        /// <summary>
        /// Null when no component was added under T.
        /// </summary>
        T GetComponent<T>() where T : class, IBattleParticipantComponent;

        /// <summary>
        /// Adds the component under T, replacing one added under T before; returns the component.
        /// </summary>
        T AddComponent<T>(T component) where T : class, IBattleParticipantComponent;

        void RemoveComponent<T>() where T : class, IBattleParticipantComponent;

        void ClearComponents();

        void SetupSkills(ISkillFactory skillFactory);

        void Setup(IBattleSimulation simulation, ITurnObject turn, IConcurrencyContext concurrencyContext);

        void Teardown();

        void StartExecution();

        void Pause();

        void UnPause();

        void StopExecution();
    }
}
