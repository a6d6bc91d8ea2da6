/*
 * Builds the list of actions a participant may choose on its turn. CreateValidActions maps each
 * requested action type to a generator. Wait actions are one move per reachable free cell. Skill
 * actions pair each primary target with every placement from the transform generator and a path to
 * that placement. Each action type has a gauge cost, taken from the configured table or, if
 * missing, the turn's full gauge; no action is offered when its cost is above the current gauge.
 * Results are de-duplicated and returned as an array.
 */
using BridaFen.Robocon.Domain.Battle.Skills;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public class TurnActionFactory : ITurnActionFactory
    {
        private readonly IBattleSimulation _simulation;
        private readonly ISkillTransformGenerator _skillTransformGenerator;
        private readonly Dictionary<TurnActionType, float> _costs;

        public bool isVerbose;

        public TurnActionFactory(
            IBattleSimulation simulation,
            IEnumerable<KeyValuePair<TurnActionType, float>> costs = null)
            : this(simulation, new SkillTransformGenerator(simulation), costs)
        {
        }

        public TurnActionFactory(
            IBattleSimulation simulation,
            ISkillTransformGenerator skillTransformGenerator,
            IEnumerable<KeyValuePair<TurnActionType, float>> costs = null)
        {
            if (simulation == null)
            {
                throw new ArgumentNullException("simulation");
            }
            if (skillTransformGenerator == null)
            {
                throw new ArgumentNullException("skillTransformGenerator");
            }
            this._simulation = simulation;
            this._skillTransformGenerator = skillTransformGenerator;
            // The costs are copied into a dictionary, and ToDictionary throws ArgumentException on
            // a repeated action type. Null means no entries, so every cost falls back to MaxGauge.
            this._costs = costs == null
                ? new Dictionary<TurnActionType, float>(0)
                : costs.ToDictionary(kv => kv.Key, kv => kv.Value);
        }

        /// <summary>
        /// Shared empty result, so the early exits allocate nothing.
        /// </summary>
        private static readonly ITurnAction[] _empty = new ITurnAction[0];

        public IEnumerable<ITurnAction> CreateValidActions(
            ITurnObject turn,
            IEnumerable<TurnActionType> actionTypes)
        {
            if (turn == null)
            {
                throw new ArgumentNullException("turn");
            }
            if (actionTypes == null)
            {
                throw new ArgumentNullException("actionTypes");
            }
            // Actions can only be listed for a turn that is active and not already executing.
            // Otherwise this throws InvalidOperationException.
            if (!turn.IsActive || turn.IsExecuting)
            {
                throw new InvalidOperationException();
            }
            // Repeated action types are collapsed so that each generator runs once.
            actionTypes = actionTypes.Distinct();

            var results = actionTypes.SelectMany(t => {
                switch(t){
                case TurnActionType.Wait:
                    return this.CreateValidWaitActions(turn);
                case TurnActionType.Attack:
                    return this.CreateValidTriggerSkillActions(TurnActionType.Attack, turn, turn.Participant.AttackSkill);
                case TurnActionType.NormalSkill:
                    return this.CreateValidTriggerSkillActions(TurnActionType.NormalSkill, turn, turn.Participant.NormalSkill);
                case TurnActionType.SuperSkill:
                    return this.CreateValidTriggerSkillActions(TurnActionType.SuperSkill, turn, turn.Participant.SuperSkill);
                default:
                    // Unhandled action types give the shared empty array, so they add no
                    // actions.
                    return _empty;
                }
            })
            .Where(a => a != null);
            // ToArray runs every lazy generator now. Distinct relies on the actions' own equality.
            return results.Distinct().ToArray();
        }

        private float GetActionCost(TurnActionType actionType, ITurnObject turn)
        {
            float cost;
            if (!this._costs.TryGetValue(actionType, out cost))
            {
                // Example: with no Attack entry and MaxGauge 100, an attack costs 100, so a turn
                // at gauge 80 is offered no attack.
                cost = turn.MaxGauge;
            }
            return cost;
        }

        private IEnumerable<ITurnAction> CreateValidWaitActions(ITurnObject turn)
        {
            float cost = this.GetActionCost(TurnActionType.Wait, turn);
            if (cost > turn.Gauge)
            {
                yield break;
            }

            // A stunned participant is offered no wait action.
            if (SkillEffectChecker.IsStunned(turn.Participant))
            {
                yield break;
            }

            CellCoordinates participantCell = this._simulation.Grid.GetCell(turn.Participant.GetRef());
            IEnumerable<CellCoordinates> freeCells =
                this._simulation.Grid.GetFreeCellsAround(
                    turn.Participant.GetRef(),
                    turn.Participant.Stats.Mobility);
            foreach (CellCoordinates freeCell in freeCells)
            {
                // Each free cell within Mobility still needs a path no longer than Mobility. Cells
                // with no such path are skipped.
                GridPath path = this._simulation.Grid.FindPath(
                    turn.Participant.GetRef(),
                    participantCell,
                    freeCell,
                    turn.Participant.Stats.Mobility);
                if (path == GridPath.Null)
                {
                    continue;
                }
                // Yields one wait action per reachable cell, each carrying its path and the same
                // cost.
                yield return new WaitTurnAction(turn.Participant.GetRef(), path, cost);
            }
        }

        /// <summary>
        /// This is not an iterator, so the checks on skill, gauge and trigger availability run as
        /// soon as it is called. Only the per-target work is deferred, through SelectMany.
        /// </summary>
        private IEnumerable<ITurnAction> CreateValidTriggerSkillActions(TurnActionType type, ITurnObject turn, IRobotSkill skill)
        {
            if (skill == null)
            {
                return _empty;
            }
            float cost = this.GetActionCost(type, turn);
            if (cost > turn.Gauge)
            {
                return _empty;
            }
            if (!this._simulation.SkillService.CanTrigger(skill))
            {
                return _empty;
            }

            IEnumerable<ParticipantRef> primaryTargets = skill.GetPrimaryTargets(this._simulation);
            if (!primaryTargets.Any())
            {
                return _empty;
            }

            // The generator is copied to a local so it can be passed to the static per-target
            // method.
            ISkillTransformGenerator skillTransformGenerator = this._skillTransformGenerator;
            return primaryTargets
                 .SelectMany(t => CreateValidTriggerSkillAction(this._simulation, skillTransformGenerator, type, turn, skill, t, cost, this.isVerbose));
        }

        private static IEnumerable<ITurnAction> CreateValidTriggerSkillAction(IBattleSimulation simulation, ISkillTransformGenerator skillTransformGenerator, TurnActionType type, ITurnObject turn, IRobotSkill skill, ParticipantRef primaryTarget, float cost, bool isVerbose)
        {
            CellCoordinates participantCell = simulation.Grid.GetCell(turn.Participant.GetRef());
            IEnumerable<CellPatternTransform> transforms = skillTransformGenerator.GenerateValidTransforms(skill, primaryTarget);
            if (!transforms.Any())
            {
                yield break;
            }

            foreach (CellPatternTransform transform in transforms)
            {
                GridPath path = simulation.Grid.FindPath(
                    turn.Participant.GetRef(),
                    participantCell,
                    transform.translation,
                    turn.Participant.Stats.Mobility);
                // The path must end exactly on the transform's cell. A path that stops short would
                // leave the participant on a cell for which the transform was not checked.
                if (path == GridPath.Null ||
                    (path.cells.Last() != transform.translation))
                {
                    continue;
                }

                IEnumerable<ParticipantRef> targets = skill.GetTargets(simulation, primaryTarget, transform);
                // When path.Length is 1 or less, or the skill has the Transport flag, the action
                // is built with the constructor that takes no path. Otherwise the path is passed
                // in.
                if (path.Length <= 1 || (skill.SkillEffectMask & SkillEffectFlags.Transport) != 0)
                {
                    var simpleAction = new TriggerSkillTurnAction(type, skill, primaryTarget, transform, targets, cost);
                    // Each action checks for a combo against the current simulation before it is
                    // returned.
                    simpleAction.CheckForCombo(simulation);
                    yield return simpleAction;
                    continue;
                }
                var pathAction = new TriggerSkillTurnAction(type, skill, path, primaryTarget, transform, targets, cost);
                pathAction.CheckForCombo(simulation);
                yield return pathAction;
            }
        }
    }
}
