/*
 * Builds a robot's basic attack without master data: one damage effect aimed at enemies, dodgeable
 * and counterable, with range and visual presets taken from the robot's stats.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class RobotAttackSkillModel : RobotSkillModel
	{
		public RobotAttackSkillModel(IRobotStats robotStats)
		{
			skillEffects = new SkillEffectModel[]
			{
				new SkillEffectModel(-1, SkillEffectType.AttackDamage,
				                     new Dictionary<string, object>(0), 0,
				                     robotStats.AttackImpactFXPreset)
			};
			primaryEffect = skillEffects[0];
			type = SkillType.Attack;
			range = robotStats.AttackRange;
			targetType = SkillTargetType.Enemy;
			isDodgeable = true;
			isCounterable = true;
			
			fxPreset = robotStats.AttackFXPreset;

			// A range of 1 or less counts as melee. For example, range 1 picks the short animation
			// with random variants, while range 3 picks the long one with a bullet projectile.
			if (robotStats.AttackRange <= 1)
			{ // Melee
				animation = "AttackShort";
				useRandomVariant = true;
				hexIcon = "meleeAttack";
				rotateIcon = true;
			}
			else
			{ // Ranged
				animation = "AttackLong";
				useRandomVariant = false;
				hexIcon = "rangedAttack";
				rotateIcon = true;
				projectileType = ProjectileType.Bullet;
				projectilePrefab = robotStats.RangedProjectilePrefab;
				projectileFXPreset = robotStats.RangedProjectileFXPreset;
			}
		}
	}
}
