using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public partial class TriggerSkillTurnActionStep
    {
        /// <summary>
        /// Equal when the same skill is used on the same primary target with the same transform
        /// and the same targets, in the same order.
        /// </summary>
        public bool Equals(TriggerSkillTurnActionStep other)
        {
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            return
                this.skill == other.skill &&
                this.primaryTarget == other.primaryTarget &&
                this.transform == other.transform &&
                this.targets.SequenceEqual(other.targets);
        }
    }
}
