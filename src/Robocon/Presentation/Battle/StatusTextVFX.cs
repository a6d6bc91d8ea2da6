/*
 * Names the status effect applied to the target, with the model cast to SkillEffectType.
 */
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class StatusTextVFX : AnimationTextVFX
    {
        protected override void SetupPrimitive()
        {
            var type = (SkillEffectType)Model;

            // Only four effect types set text; any other type leaves text as it already was.
            switch (type)
            {
                case SkillEffectType.Stun:
                    text = "STUNNED!";
                    break;

                case SkillEffectType.Charm:
                    text = "HACKED!";
                    break;

                case SkillEffectType.Silence:
                    text = "SILENCED!";
                    break;

                case SkillEffectType.HealBlock:
                    text = "HEAL BLOCK!";
                    break;
            }
        }
    }
}
