/*
 * Shows which kind of skill effect failed on the target, with the model cast to SkillEffectType.
 */
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class FailTextVFX : AnimationTextVFX
    {
        protected override void SetupPrimitive()
        {
            var type = (SkillEffectType)Model;

            switch (type)
            {
                case SkillEffectType.AttackDamage:
                    text = "DODGED!";
                    break;

                case SkillEffectType.Heal:
                case SkillEffectType.HealOverTime:
                    text = "HEAL BLOCKED!";
                    break;

                // Every effect type not named above reads as resisted.
                default:
                    text = "RESISTED!";
                    break;
            }
        }
    }
}
