/*
 * Keeps one pool of reusable clones for each archetype effect, keyed by the archetype instance.
 * Reserve and Take must be given an archetype, meaning an effect whose Archetype is null. Return
 * must be given a clone, and it goes back to the pool of the archetype it came from. A pool
 * created by Reserve always grows on demand, while one created lazily by Take uses the
 * constructor's size and growth setting.
 */
using System;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public class SkillEffectPool : ISkillEffectPool
    {
        private readonly Dictionary<ISkillEffect, ArchetypePool<ISkillEffect>> _effectPools;
        private readonly int _defaultSize;
        private readonly bool _isAutoIncreasing;

        public SkillEffectPool(int defaultSize = 10, bool isAutoIncreasing = true)
        {
            _effectPools = new Dictionary<ISkillEffect, ArchetypePool<ISkillEffect>>();
            _defaultSize = defaultSize;
            _isAutoIncreasing = isAutoIncreasing;
        }


        public void Reserve(ISkillEffect archetype, int count)
        {
            if (archetype.Archetype != null)
                throw new InvalidOperationException();

            ArchetypePool<ISkillEffect> pool;
            if (_effectPools.TryGetValue(archetype, out pool))
            {
                // Reserving a count smaller than the current size never shrinks the pool.
                pool.Resize(Math.Max(pool.Size, count));
            }
            else
            {
                pool = new ArchetypePool<ISkillEffect>(archetype, count, true);
                _effectPools.Add(archetype, pool);
            }
        }

        public ISkillEffect Take(ISkillEffect archetype)
        {
            if (archetype.Archetype != null)
                throw new InvalidOperationException();

            ArchetypePool<ISkillEffect> pool;
            if (!_effectPools.TryGetValue(archetype, out pool))
            {
                pool = new ArchetypePool<ISkillEffect>(archetype, _defaultSize, _isAutoIncreasing);
                _effectPools.Add(archetype, pool);
            }
            return pool.GetObject();
        }

        public void Return(ISkillEffect clone)
        {
            if (clone.Archetype == null)
                throw new InvalidOperationException();

            // The indexer throws if no pool exists for the clone's archetype.
            _effectPools[clone.Archetype].Return(clone);
        }
    }
}
