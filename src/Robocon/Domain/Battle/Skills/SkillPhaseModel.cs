/*
 * Describes one phase of a skill: its effects, targeting, projectile and area settings. The
 * master-data constructor resolves each effect id through the skill effect table, casts numeric
 * codes to enums and divides the radius values by 100. The empty constructor is for phases built
 * in code, such as basic attacks. GetEffectRadius makes the radius grow with skill level.
 */
using System;
using BridaFen.Common;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	[Serializable]
	public class SkillPhaseModel
	{
		public const string CHARGE_FX = "_charge";
		public const string CASTER_FX = "_caster";

		public SkillEffectModel[] skillEffects;
		public SkillTargetType targetType;
		public int targetCount;

		public SkillRangeType rangeType;
		public ProjectileType projectileType;
		public float projectileSpeed;
		public float projectileRange;
		public float projectileDuration;
		public string projectilePrefab;
		public string projectileFXPreset;

		public float effectRadius;
		public float effectRadiusGrow;
		public string fxPreset;

		public SkillPhaseModel()
		{

		}

		public SkillPhaseModel(global::ThriftMasterData.SkillPhase master)
		{
			var skillEffectMaster = ModelManager.Instance.Get<global::ThriftMasterData.MasterData>().SkillEffect;

			// Effects keep the same order as in the master data.
			skillEffects = new SkillEffectModel[master.SkillEffects.Count];
			for (int i = 0; i < master.SkillEffects.Count; i++)
			{
				skillEffects[i] = new SkillEffectModel(skillEffectMaster[master.SkillEffects[i]]);
			}

			targetType = (SkillTargetType)master.TargetType;
			targetCount = master.TargetCount;
			rangeType = (SkillRangeType)master.RangeType;

			projectileType = (ProjectileType)master.ProjectileType;
			projectileSpeed = (float)master.ProjectileSpeed;
			projectileRange = (float)master.ProjectileRange;
			projectileDuration = (float)master.ProjectileDuration;
			projectilePrefab = master.ProjectilePrefab;
			projectileFXPreset = master.ProjectileFxPreset;

			// Master data stores these in hundredths, so a value of 250 becomes 2.5.
			effectRadius = ((float)master.EffectRadius) / 100f;
			effectRadiusGrow = ((float)master.EffectRadiusGrow) / 100f;
			fxPreset = master.FxPreset;
		}

		/// <summary>
		/// Level 1 or lower gives the base radius. For example, a base of 2.5, growth of 0.5 and
		/// level 3 give 2.5 + 2 × 0.5 = 3.5.
		/// </summary>
		public float GetEffectRadius(int level)
		{
			return effectRadius + Math.Max(0, level - 1) * effectRadiusGrow;
		}
	}
}
