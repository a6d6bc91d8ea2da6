using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one skill effect active on a battle participant.
    /// </summary>
    public class BattleSkillEffectModel : MonoEventModel<BattleSkillEffectModel>
    {
        private ISkillEffect _skillEffect;

        public override bool IsEmpty
        {
            get
            {
                return _skillEffect == null;
            }
        }

        public ISkillEffect SkillEffect
        {
            get
            {
                return _skillEffect;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ISkillEffect skillEffect)
        {
            _skillEffect = skillEffect;
            RaiseEvent(this);
        }
    }
}
