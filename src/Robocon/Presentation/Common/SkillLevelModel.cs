using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one level of a skill.
    /// </summary>
    public class SkillLevelModel : MonoEventModel<SkillLevelModel>
    {
        private SkillLevel _skillLevel;

        public override bool IsEmpty
        {
            get
            {
                return _skillLevel == null;
            }
        }

        public SkillLevel SkillLevel
        {
            get
            {
                return _skillLevel;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(SkillLevel skillLevel)
        {
            _skillLevel = skillLevel;
            RaiseEvent(this);
        }
    }
}
