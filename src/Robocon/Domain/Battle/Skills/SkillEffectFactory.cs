/*
 * Maps each SkillEffectType to a factory method and builds effects by looking up the model's type,
 * returning null when none can be built.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    /// <summary>
    /// Having IEnumerable and Add enables collection-initializer setup, and implementing
    /// ISkillEffectFactoryMethod lets one factory be registered inside another.
    /// </summary>
    public class SkillEffectFactory : IEnumerable, ISkillEffectFactory, ISkillEffectFactoryMethod
    {
        private readonly Dictionary<SkillEffectType, ISkillEffectFactoryMethod> _factoryMethods = new Dictionary<SkillEffectType, ISkillEffectFactoryMethod>();

        IEnumerator IEnumerable.GetEnumerator()
            => _factoryMethods.GetEnumerator();

        public void Add(SkillEffectType type, ISkillEffectFactoryMethod factoryMethod)
        {
            if (factoryMethod == null)
                throw new ArgumentNullException(nameof(factoryMethod));

            // Registering the same type twice throws from Dictionary.Add.
            _factoryMethods.Add(type, factoryMethod);
        }

        public ISkillEffect Create(ISkill skill, SkillEffectModel model)
        {
            if (skill == null)
                throw new ArgumentNullException(nameof(skill));

            // The effect is built at the skill's own level.
            return Create(skill, skill.Level, model);
        }

        public ISkillEffect Create(ISkill skill, int level, SkillEffectModel model)
        {
            // Unregistered types and exceptions from the factory method both give null, which
            // SkillBase drops.
            if (!_factoryMethods.TryGetValue(model.type, out var factoryMethod))
            {
                return null;
            }

            ISkillEffect result;

            try
            {
                result = factoryMethod.Create(skill, level, model);
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }
    }
}
