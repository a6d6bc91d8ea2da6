using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.FX;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    /// <summary>
    /// Skill that belongs to a pilot, triggered by slot logic rather than by gauge.
    /// </summary>
    public interface IPilotSkill : ISkill
    {

        /// <summary>
        /// An optional probability value that can be used at the slot level for the next skill trigger.
        /// </summary>
        float GetNextProbability();
    }
}
