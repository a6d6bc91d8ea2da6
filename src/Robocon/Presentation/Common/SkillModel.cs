using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one master-data skill and the battle skill model built from it at a level, whose
    /// values fill in the skill's description.
    /// </summary>
    public class SkillModel : MonoEventModel<SkillModel>
    {
        private Skill _skill;
        private BridaFen.Robocon.Domain.Battle.Skills.SkillModel _completeSkillModel;

        public override bool IsEmpty
        {
            get
            {
                return _skill == null;
            }
        }

        public Skill Skill
        {
            get
            {
                return _skill;
            }
        }

        public BridaFen.Robocon.Domain.Battle.Skills.SkillModel CompleteSkillModel
        {
            get
            {
                return _completeSkillModel;
            }
        }

        /// <summary>
        /// A null skill empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Skill skill, BridaFen.Robocon.Domain.Battle.Skills.SkillModel completeSkillModel)
        {
            _skill = skill;
            _completeSkillModel = completeSkillModel;
            RaiseEvent(this);
        }
    }
}
