using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// A turn that uses a robot skill: the user walks its path, if it has one, to the transform's
    /// cell, then triggers the skill on the primary target and the other targets.
    /// </summary>
    public class TriggerSkillTurnAction : TurnActionSequenceStep, ITurnAction
    {
        private readonly TurnActionType _type;
        private readonly float _cost;

        /// <summary>
        /// A skill used from where its user stands.
        /// </summary>
        public TriggerSkillTurnAction(
            TurnActionType type,
            IRobotSkill skill,
            ParticipantRef primaryTarget,
            CellPatternTransform transform,
            IEnumerable<ParticipantRef> targets,
            float cost)
            : this(type, skill, GridPath.Null, primaryTarget, transform, targets, cost)
        {
        }

        /// <summary>
        /// The targets are read once, here, so the action keeps the targets it was scored with.
        /// </summary>
        public TriggerSkillTurnAction(
            TurnActionType type,
            IRobotSkill skill,
            GridPath path,
            ParticipantRef primaryTarget,
            CellPatternTransform transform,
            IEnumerable<ParticipantRef> targets,
            float cost)
            : base(CreateSteps(skill, path, primaryTarget, transform, targets == null ? null : targets.ToArray()))
        {
            _type = type;
            _cost = cost;
            Skill = skill;
            Path = path;
            PrimaryTarget = primaryTarget;
            Transform = transform;
            Targets = Steps.OfType<TriggerSkillTurnActionStep>().First().targets;
        }

        private static ITurnActionStep[] CreateSteps(IRobotSkill skill, GridPath path, ParticipantRef primaryTarget, CellPatternTransform transform, ParticipantRef[] targets)
        {
            if (skill == null)
            {
                throw new System.ArgumentNullException("skill");
            }
            var trigger = new TriggerSkillTurnActionStep(skill, primaryTarget, transform, targets);
            if (path == GridPath.Null)
            {
                return new ITurnActionStep[] { trigger };
            }
            return new ITurnActionStep[] { new FollowPathTurnActionStep(skill.Participant, path), trigger };
        }

        public ParticipantRef Source { get { return Skill.Participant; } }

        public TurnActionType Type { get { return _type; } }

        public float Cost { get { return _cost; } }

        public IRobotSkill Skill { get; private set; }

        /// <summary>
        /// GridPath.Null when the skill is used without moving.
        /// </summary>
        public GridPath Path { get; private set; }

        public ParticipantRef PrimaryTarget { get; private set; }

        public CellPatternTransform Transform { get; private set; }

        public IEnumerable<ParticipantRef> Targets { get; private set; }

        /// <summary>
        /// Whether an ally stands where it would join the attack; set by CheckForCombo.
        /// </summary>
        public bool IsComboAttack { get; private set; }

        /// <summary>
        /// Works out IsComboAttack against the simulation as it is now.
        /// </summary>
        public void CheckForCombo(IBattleSimulation simulation)
        {
            IsComboAttack = Skill.CheckIsComboAttack(simulation, PrimaryTarget);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ (int)_type;
        }

        public override bool Equals(object other)
        {
            var typed = other as TriggerSkillTurnAction;
            if (typed == null)
            {
                return false;
            }
            return _type == typed._type && _cost == typed._cost && base.Equals(typed);
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}, cost {2}) {3}", _type, Source, _cost, base.ToString());
        }
    }
}
