/*
 * Adds a Create without a skill level to the inherited Create that takes one.
 */
using BridaFen.Serialization;
using BridaFen.TimeModule;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public interface ISkillEffectFactory : ISkillEffectFactoryMethod
    {

        ISkillEffect Create(ISkill skill, SkillEffectModel model);
    }
}
