/*
 * Produces the placements, each a standing cell plus a rotation, from which a robot skill can hit
 * a given primary target. It first drops targets that are farther away than the participant's
 * mobility plus the skill's reach or range. It then collects the free cells the participant can
 * reach. Skills with an effect pattern use the grid's pattern transforms around the target whose
 * translation is a reachable cell. Other skills keep the reachable cells that are within range of
 * the target and derive a facing angle toward it. A candidate is kept only if the skill accepts it
 * as valid for the target.
 */
using BridaFen.Robocon.Domain.Battle.Skills;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public class SkillTransformGenerator : ISkillTransformGenerator
    {
        private readonly IBattleSimulation _simulation;

        public SkillTransformGenerator(IBattleSimulation simulation)
        {
            if (simulation == null)
            {
                throw new ArgumentNullException("simulation");
            }
            this._simulation = simulation;
        }

        public IEnumerable<CellPatternTransform> GenerateValidTransforms(
            IRobotSkill skill,
            ParticipantRef primaryTarget)
        {
            // Distinct removes repeated transforms, and ToArray runs the lazy generator once, so
            // callers can enumerate the result many times without recomputing it.
            return GetValidTransforms(this._simulation, skill, primaryTarget).Distinct().ToArray();
        }

        private static IEnumerable<CellPatternTransform> GetValidTransforms(
            IBattleSimulation simulation,
            IRobotSkill skill,
            ParticipantRef primaryTarget)
        {
            IBattleParticipant participant = simulation.GetParticipant(skill.Participant);
            // A missing participant yields no transforms instead of throwing.
            if (participant == null)
            {
                yield break;
            }
            CellCoordinates participantCell = simulation.Grid.GetCell(participant.GetRef());
            CellCoordinates targetCell = simulation.Grid.GetCell(primaryTarget);
            int targetDistance = participantCell.GetDistanceTo(targetCell);

            const float targetHeight = 1.0f;
            if (skill.EffectPattern != EffectPattern.Null)
            {
                // A negative Range skips this early distance check. Example: with Mobility 3 and
                // reach 2, a target at distance 5 passes, but a target at distance 6 yields
                // nothing.
                if (skill.Range >= 0 && targetDistance > participant.Stats.Mobility + skill.EffectPattern.reach)
                {
                    yield break;
                }
            }
            else
            {
                if (skill.Range >= 0 && targetDistance > participant.Stats.Mobility + skill.Range)
                {
                    yield break;
                }
            }

            // Candidate standing cells: the free cells within Mobility of the participant's
            // current cell.
            HashSet<CellCoordinates> validCells = new HashSet<CellCoordinates>(
                simulation.Grid.GetFreeCellsAround(
                    participant.GetRef(),
                    participantCell,
                    participant.Stats.Mobility));
            if (skill.EffectPattern != EffectPattern.Null)
            {
                foreach (CellPatternTransform transform in
                    simulation.Grid.GetValidPatternTransforms(
                        participant.GetRef(),
                        targetCell,
                        skill.EffectPattern.pattern))
                {
                    // The transform's translation is where the participant would stand, so it must
                    // be one of the reachable cells.
                    if (!validCells.Contains(transform.translation))
                    {
                        continue;
                    }
                    if (!skill.CheckIsValidTarget(simulation, primaryTarget, transform))
                    {
                        continue;
                    }
                    yield return transform;
                }
                yield break;
            }

            // Keeps only the reachable cells that are also within Range of the target cell.
            validCells.IntersectWith(
                simulation.Grid.GetFreeCellsAround(
                    participant.GetRef(),
                    targetCell,
                    skill.Range));
            if (validCells.Count <= 0)
            {
                yield break;
            }

            Vector3 targetPosition = simulation.Grid.GetCellPosition(targetCell, targetHeight);
            foreach (CellCoordinates possibleCell in validCells)
            {
                Vector3 possibleCellPosition = simulation.Grid.GetCellPosition(possibleCell, targetHeight);
                Vector3 direction = targetPosition - possibleCellPosition;
                // Vector3.Angle is unsigned (0 to 180), so the sign of the cross product's y picks
                // the side. A target along +x gives +90, and a target along -x gives -90.
                float unsignedAngle = Vector3.Angle(Vector3.forward, direction);
                int sign;
                // When the target is directly behind, the cross product is zero and Math.Sign
                // would give 0, turning 180 into 0. Forcing the sign to 1 keeps 180.
                if (unsignedAngle == 180)
                {
                    sign = 1;
                }
                else
                {
                    sign = Math.Sign(Vector3.Cross(Vector3.forward, direction).y);
                }
                var angle = (int)(unsignedAngle * sign);

                int angleDown = CellPatternTransform.RoundAngleDown(angle);
                var transformDown = new CellPatternTransform(possibleCell, angleDown);
                if (skill.CheckIsValidTarget(simulation, primaryTarget, transformDown))
                {
                    yield return transformDown;
                }

                // Both roundings of the angle are tried. When they are equal, only one transform
                // is checked, so the same placement is not produced twice.
                int angleUp = CellPatternTransform.RoundAngleUp(angle);
                if (angleUp == angleDown)
                {
                    continue;
                }
                var transformUp = new CellPatternTransform(possibleCell, angleUp);
                if (skill.CheckIsValidTarget(simulation, primaryTarget, transformUp))
                {
                    yield return transformUp;
                }
            }
        }
    }
}
