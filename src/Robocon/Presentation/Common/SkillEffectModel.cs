using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one master-data skill effect and the level of the skill that gave it, for the views
    /// of the effects active on a battle participant.
    /// </summary>
    public class SkillEffectModel : MonoEventModel<SkillEffectModel>
    {
        private ThriftMasterData.SkillEffect _skillEffect;
        private int _level;

        public override bool IsEmpty
        {
            get
            {
                return _skillEffect == null;
            }
        }

        public ThriftMasterData.SkillEffect SkillEffect
        {
            get
            {
                return _skillEffect;
            }
        }

        public int Level
        {
            get
            {
                return _level;
            }
        }

        /// <summary>
        /// A null effect empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ThriftMasterData.SkillEffect skillEffect, int level)
        {
            _skillEffect = skillEffect;
            _level = level;
            RaiseEvent(this);
        }
    }
}
