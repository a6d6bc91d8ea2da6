/*
 * Moves the skill's source participant onto a free grid cell around the target and plays an effect
 * on the target when applied and when removed. If no free cell exists, nothing moves and the apply
 * fails. The nested Factory builds the effect only from models of type Transport, and Clone copies
 * it through the base class's copy constructor.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    using System;
    using System.Linq;

    using BridaFen.Robocon.Domain.Battle.ATB;
    using BridaFen.Robocon.Domain.Battle.Skills.Internal;

    public class TransportSkillEffect : InstantSkillEffectBase
    {
        private readonly float _distance;

        public TransportSkillEffect(ISkill skill, SkillEffectModel model) : base(skill, model)
        {
        }

        private TransportSkillEffect(TransportSkillEffect other) : base(other)
        {
        }

        public override object Clone()
        {
            return new TransportSkillEffect(this);
        }

        protected override bool ApplyPrimitive(Action callback)
        {
            IATBLocomotionComponent locomotionComponent = this.Source.GetComponent<IATBLocomotionComponent>();
            // Free cells are searched around the target, not the source.
            var cells = this.Simulation.Grid.GetFreeCellsAround(this.Target.GetRef(), 1);
            if (cells.Count() > 0)
            {
                var coords = cells.First();
                // The grid is updated even when the source has no locomotion component.
                this.Simulation.Grid.RelocateParticipant(this.Source.GetRef(), coords);

                if (locomotionComponent != null)
                {
                    locomotionComponent.Relocate(coords);
                }
            }
            else
            {
                // With no free cell, no apply effect plays and the callback is never handed on.
                return false;
            }

            this.PlayFX("_apply", this.Target, callback);
            return true;
        }

        protected override void RemovePrimitive()
        {
            this.PlayFX("_remove", this.Target);
        }

        public class Factory : ISkillEffectFactoryMethod
        {
            public ISkillEffect Create(ISkill skill, int level, SkillEffectModel model)
            {
                if (model.type != SkillEffectType.Transport)
                {
                    // Rejects models of any other effect type.
                    throw new InvalidOperationException("Invalid type!");
                }

                return new TransportSkillEffect(skill, model);
            }
        }
    }
}
