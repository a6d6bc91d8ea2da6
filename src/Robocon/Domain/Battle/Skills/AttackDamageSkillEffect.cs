/*
 * Deals one instant hit of damage scaled from the source's base attack stat, applying it to the
 * target and crediting it to the source. A nested factory builds the effect only from AttackDamage
 * models.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public class AttackDamageSkillEffect : Internal.InstantSkillEffectBase
    {
        public AttackDamageSkillEffect(ISkill skill, SkillEffectModel model) : base(skill, model)
        {
        }
        protected AttackDamageSkillEffect(AttackDamageSkillEffect other) : base(other)
        {
        }

        public IDamageInfo DamageInfo { get; private set; }

        /// <summary>
        /// The copy constructor sets nothing here, so a clone starts with DamageInfo unset until it
        /// is applied.
        /// </summary>
        public override object Clone() => new AttackDamageSkillEffect(this);


        protected override bool ApplyPrimitive(System.Action callback)
        {
            // Uses the attack stat's BaseValue. The result is stored so that both participants
            // receive the same damage record.
            DamageInfo = Simulation.DamageCalculator.ComputeDamage(Source, Target, Source.Stats.AttackStat.BaseValue, this, HitInfo, true, true);
            Target.ReceiveDamage(DamageInfo);
            Source.GrantDamage(DamageInfo);

            Expire();
            PlayFX("_apply", Target, callback);
            return true;
        }

        /// <summary>
        /// Hit chance is the same as for a basic attack between the two participants.
        /// </summary>
        public override float CalculateChanceToHit(IBattleSimulation simulation, IBattleParticipant source, IBattleParticipant target)
        {
            return simulation.DamageCalculator.DetermineBasicAttackHitChance(source, target);
        }

        public class Factory : ISkillEffectFactoryMethod
        {
            public Factory() { }
            public ISkillEffect Create(ISkill skill, int level, SkillEffectModel model)
            {
                // Rejects any model of another effect type by throwing.
                if (model.type != SkillEffectType.AttackDamage)
                    throw new System.InvalidOperationException("Invalid type!");

                return new AttackDamageSkillEffect(skill, model);
            }
        }
    }
}
