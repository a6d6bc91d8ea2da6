/*
 * Produces the cell-pattern transforms a robot skill may use against a given primary target.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle.ATB
{

    public interface ISkillTransformGenerator
    {

        IEnumerable<CellPatternTransform> GenerateValidTransforms(
            IRobotSkill skill, ParticipantRef primaryTarget);
    }
}
