/*
 * Single factory method that builds a skill effect from a skill, a level and a model.
 */
using BridaFen.Serialization;
using BridaFen.TimeModule;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public interface ISkillEffectFactoryMethod
    {

        ISkillEffect Create(ISkill skill, int skillLevel, SkillEffectModel model);
    }
}
