/*
 * Holds Inspector-editable copies of robot stats for debug battles. Each Debug stats class keeps
 * plain public fields, exposes them through the matching stats interface, and fills them with Copy
 * from any implementation of that interface; derived classes call the base Copy first. DebugRobot
 * gathers these into a full IRobotStats. Its Copy pulls values and extra skills from a loaded
 * robot, and SetupSkills turns its skill ids back into skill models, adding basic melee and ranged
 * attacks built from its own stats. RobotLoadInfo tells the runner where to load a robot from, and
 * the empty attribute classes tag fields by the kind of id they hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
	[Serializable]
	public class DebugBaseStats : IBaseStats
	{
		/// <summary>
		/// Values split by damage type; DebugRobot uses this same class for both defense and
		/// shield.
		/// </summary>
		public float physical;
		public float thermal;
		public float electrical;

		public float Physical
		{
			get
			{
				return physical;
			}
		}

		public float Thermal
		{
			get
			{
				return thermal;
			}
		}

		public float Electrical
		{
			get
			{
				return electrical;
			}
		}

		public void Copy(IBaseStats source)
		{
			physical = source.Physical;
			thermal = source.Thermal;
			electrical = source.Electrical;
		}
	}


	[Serializable]
	public class DebugAttackStats : DebugBaseStats, IAttackStats
	{
		public float rateOfAttack;

		public float RateOfAttack
		{
			get
			{
				return rateOfAttack;
			}
		}

		/// <summary>
		/// base.Copy resolves to the IBaseStats overload, so the three damage values are copied
		/// before the rate.
		/// </summary>
		public void Copy(IAttackStats source)
		{
			base.Copy(source);
			rateOfAttack = source.RateOfAttack;
		}
	}


	[Serializable]
	public class DebugRangedAttack : DebugAttackStats, IRangedAttack
	{
		public int range;
		public float bulletSpeed;

		public int Range
		{
			get
			{
				return range;
			}
		}

		public float BulletSpeed
		{
			get
			{
				return bulletSpeed;
			}
		}

		public void Copy(IRangedAttack source)
		{
			base.Copy(source);
			range = source.Range;
			bulletSpeed = source.BulletSpeed;
		}
	}


	[Serializable]
	public class DebugMeleeAttack : DebugAttackStats, IMeleeAttack
	{
		/// <summary>
		/// This range is an int, unlike the float range on DebugAttackModifier.
		/// </summary>
		public int range;
		public float strikeSpeed;
		public int dashDistance;

		public int Range
		{
			get
			{
				return range;
			}
		}

		public float StrikeSpeed
		{
			get
			{
				return strikeSpeed;
			}
		}

		public int DashDistance
		{
			get
			{
				return dashDistance;
			}
		}

		public void Copy(IMeleeAttack source)
		{
			base.Copy(source);
			range = source.Range;
			strikeSpeed = source.StrikeSpeed;
			dashDistance = source.DashDistance;
		}
	}


	[Serializable]
	public class DebugAttackModifier : DebugAttackStats, IAttackModifier
	{
		public float range;

		public float Range
		{
			get
			{
				return range;
			}
		}

		public void Copy(IAttackModifier source)
		{
			base.Copy(source);
			range = source.Range;
		}
	}


	[Serializable]
	public class DebugSpeedStats : ISpeedStats
	{
		public int back;
		public int forward;
		public int side;
		public float sideRate;
		public float turn;

		public int Back
		{
			get
			{
				return back;
			}
		}

		public int Forward
		{
			get
			{
				return forward;
			}
		}

		public int Side
		{
			get
			{
				return side;
			}
		}

		public float SideRate
		{
			get
			{
				return sideRate;
			}
		}

		public float Turn
		{
			get
			{
				return turn;
			}
		}

		public void Copy(ISpeedStats source)
		{
			back = source.Back;
			forward = source.Forward;
			side = source.Side;
			sideRate = source.SideRate;
			turn = source.Turn;
		}
	}


	[Serializable]
	public class DebugSkill
	{
		/// <summary>
		/// SetupSkills looks this id up in the master data skill table, so it must exist there.
		/// </summary>
		[SkillIdField]
		public int skillId;
		public int skillLevel;

		public void Copy(SkillModel source)
		{
			skillId = source.id;
			skillLevel = source.level;
		}
	}


	/// <summary>
	/// Marker attributes with no members; each one tags a serialized field with the kind of value
	/// it holds, such as a family, wave enemy, AI chip, core version, battlefield or skill id.
	/// </summary>
	public class LoadableRobot : PropertyAttribute
	{

	}

	public class PlayerRobotIdField : PropertyAttribute
	{

	}

	public class RobotFamilyIdField : PropertyAttribute
	{

	}

	public class WaveEnemyIdField : PropertyAttribute
	{

	}
	public class AIChipIdField : PropertyAttribute
	{

	}
	public class CoreVersionIdField : PropertyAttribute
	{

	}
	public class BattlefieldIdField : PropertyAttribute
	{

	}
	public class SkillIdField : PropertyAttribute
	{

	}

	/// <summary>
	/// Tells DebugBattleRunner.UpdateRobot which source to read when needsLoad is set. PlayerRobots
	/// uses playerRobotFamilyId, WaveEnemies uses waveEnemyId, and RobotMasterData uses
	/// robotFamilyId, level, coreVersion and grade.
	/// </summary>
	[Serializable]
	public class RobotLoadInfo
	{
		public enum RobotLoadSource
		{
			PlayerRobots,
			WaveEnemies,
			RobotMasterData,
		}

		public RobotLoadSource source;

		[PlayerRobotIdField]
		public int playerRobotFamilyId;

		[WaveEnemyIdField]
		public long waveEnemyId;

		[RobotFamilyIdField]
		public int robotFamilyId;
		public int level;

		[CoreVersionIdField]
		public int coreVersion;
		public int grade;

		/// <summary>
		/// UpdateRobot clears this after loading, so setting it true asks for exactly one reload.
		/// </summary>
		public bool needsLoad;
	}

	[Serializable]
	public class DebugRobot : IRobotStats
	{
		[LoadableRobot]
		public RobotLoadInfo robotLoadInfo;
		public int robotID;
		public int assetFamilyId;
		public string name;
		public int grade;
		public int hp;
		public float hpRegen;
		public float skillRegen;
		public float skillRegenRate;
		public int viewRange;
		public DebugRangedAttack rangedAttack;
		public DebugMeleeAttack meleeAttack;
		public DebugBaseStats defense;

		/// <summary>
		/// Hidden in the Inspector, but Copy still fills it and Shield still returns it.
		/// </summary>
		[HideInInspector]
		public DebugBaseStats shield;

		[HideInInspector]
		public DebugAttackModifier attackModifier;
		public DebugSpeedStats speed;
		public int level;
		public float weight;
		public float criticalRate;
		public float criticalMultiplier;
		public float blockDuration;
		public float dodgeDistance;
		public float dodgeSpeedMod;
		public List<DebugSkill> skills;
		/// <summary>
		/// Only SetupSkills assigns these; they stay null until it runs.
		/// </summary>
		SkillModel _meleeSkill;
		SkillModel _rangedSkill;
		SkillModel _userSkill;

		/// <summary>
		/// The runner uses this to look up the AI chip; Copy overwrites it only with a nonzero id.
		/// </summary>
		[AIChipIdField]
		public int AIChipId;

		/// <summary>
		/// Backing list for Skills; SetupSkills rebuilds it from the skills list plus the two basic
		/// attacks.
		/// </summary>
		List<SkillModel> internalSkills = new List<SkillModel>();

		/// <summary>
		/// The nested stats objects must already exist, because Copy fills them in place rather
		/// than assigning new ones. The skills list is replaced with the source's skills, apart
		/// from its basic attacks.
		/// </summary>
		public void Copy(IRobotStats source, int aiChipId)
		{
			robotID = source.RobotID;
			assetFamilyId = source.AssetFamilyId;
			name = source.Name;
			grade = source.Grade;
			hp = source.Hp;
			hpRegen = source.HPRegen;
			skillRegen = source.SkillRegen;
			skillRegenRate = source.SkillRegenRate;
			viewRange = source.ViewRange;
			rangedAttack.Copy(source.RangedAttack);
			meleeAttack.Copy(source.MeleeAttack);
			defense.Copy(source.Defense);
			shield.Copy(source.Shield);
			attackModifier.Copy(source.AttackModifier);
			speed.Copy(source.Speed);
			level = source.Level;
			weight = source.Weight;
			criticalRate = source.CriticalRate;
			criticalMultiplier = source.CriticalMultiplier;
			blockDuration = source.BlockDuration;
			dodgeDistance = source.DodgeDistance;
			dodgeSpeedMod = source.DodgeSpeedMod;

			skills.Clear();
			// Rebuilding the source's skills first makes its MeleeSkill and RangedSkill the same
			// objects that appear in Skills, so the reference checks below can drop them.
			source.SetupSkills();
			foreach (var skill in source.Skills)
			{
				// NOTE: THESE ARE BUILT UP FROM MASTER DATA, WE DON'T WANT TO REGENERATE THEM FOR THE DEBUGGER
				if (skill == source.MeleeSkill || skill == source.RangedSkill)
				{
					continue;
				}

				var s = new DebugSkill();
				s.Copy(skill);

				skills.Add(s);
			}

			// Zero means no chip was given, so the existing value is kept.
			if (aiChipId != 0)
			{
				AIChipId = aiChipId;
			}
		}

		public int RobotID
		{
			get
			{
				return robotID;
			}
		}

		public int AssetFamilyId
		{
			get
			{
				return assetFamilyId;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public int Grade
		{
			get
			{
				return grade;
			}
		}

		public int Hp
		{
			get
			{
				return hp;
			}
		}

		public float HPRegen
		{
			get
			{
				return hpRegen;
			}
		}

		public float SkillRegen
		{
			get
			{
				return skillRegen;
			}
		}

		public float SkillRegenRate
		{
			get
			{
				return skillRegenRate;
			}
		}

		public int ViewRange
		{
			get
			{
				return viewRange;
			}
		}

		public IRangedAttack RangedAttack
		{
			get
			{
				return rangedAttack;
			}
		}

		public IMeleeAttack MeleeAttack
		{
			get
			{
				return meleeAttack;
			}
		}

		public IBaseStats Defense
		{
			get
			{
				return defense;
			}
		}

		public IBaseStats Shield
		{
			get
			{
				return shield;
			}
		}

		public IAttackModifier AttackModifier
		{
			get
			{
				return attackModifier;
			}
		}

		public ISpeedStats Speed
		{
			get
			{
				return speed;
			}
		}

		public int Level
		{
			get
			{
				return level;
			}
		}

		/// <summary>
		/// No separate maximum is stored; this reports the current level.
		/// </summary>
		public int LevelMax
		{
			get
			{
				return Level;
			}
		}

		public float Weight
		{
			get
			{
				return weight;
			}
		}

		public float CriticalRate
		{
			get
			{
				return criticalRate;
			}
		}

		public float CriticalMultiplier
		{
			get
			{
				return criticalMultiplier;
			}
		}

		public float BlockDuration
		{
			get
			{
				return blockDuration;
			}
		}

		public float DodgeDistance
		{
			get
			{
				return dodgeDistance;
			}
		}

		public float DodgeSpeedMod
		{
			get
			{
				return dodgeSpeedMod;
			}
		}

		/// <summary>
		/// Empty until SetupSkills runs.
		/// </summary>
		public List<SkillModel> Skills
		{
			get
			{
				return internalSkills;
			}
		}

		public SkillModel MeleeSkill
		{
			get
			{
				return _meleeSkill;
			}
		}

		public SkillModel RangedSkill
		{
			get
			{
				return _rangedSkill;
			}
		}

		public SkillModel UserInteractableSkill
		{
			get
			{
				return _userSkill;
			}
		}

		/// <summary>
		/// The result lists the skills from the skills field in their order, then the melee attack,
		/// then the ranged attack. RobotID must exist in the master data robot table.
		/// </summary>
		public void SetupSkills()
		{
			var masterData = ModelManager.Instance.Get<global::ThriftMasterData.MasterData>();
			internalSkills.Clear();
			foreach (DebugSkill skill in skills) {
				var m = masterData.Skill [skill.skillId];
				internalSkills.Add (new SkillModel (m, skill.skillLevel));
			}

			var rMas = masterData.Robot[this.RobotID];
			// Cooldown is the inverse of rate of attack: a rate of 2 gives 0.5, and a rate of 0
			// gives float infinity. Damage for each type goes into the effect parameters under
			// physDmg, elecDmg and thermDmg.
			_meleeSkill = new SkillModel()
			{
				cooldown = 1 / this.MeleeAttack.RateOfAttack,
				activationType = SkillActivationType.Auto,
				isBasicAttack = true,
				primaryPhase = new SkillPhaseModel()
				{
					skillEffects = new SkillEffectModel[] { new SkillEffectModel(-1, SkillEffectType.DEALS_DAMAGE, new Dictionary<string, object>() { {"physDmg", this.MeleeAttack.Physical }, {"elecDmg", this.MeleeAttack.Electrical }, {"thermDmg", this.MeleeAttack.Thermal } }) },
					targetType = SkillTargetType.Enemy,
					rangeType = SkillRangeType.Melee,
					projectileType = ProjectileType.Swipe,
					projectileSpeed = this.MeleeAttack.StrikeSpeed,
					projectileRange = this.MeleeAttack.Range,
					projectilePrefab = rMas.MeleeProjectilePrefab,
					projectileFXPreset = rMas.MeleeProjectileFXPreset,
				},
			};


			// Built the same way as the melee attack, but ranged: the projectile is a bullet
			// moving at BulletSpeed, using the robot's ranged projectile assets.
			_rangedSkill = new SkillModel () {
				cooldown = 1 / this.RangedAttack.RateOfAttack,
				activationType = SkillActivationType.Auto,
				isBasicAttack = true,
				primaryPhase = new SkillPhaseModel () {
					skillEffects = new SkillEffectModel[]{ new SkillEffectModel(-1, SkillEffectType.DEALS_DAMAGE, new Dictionary<string, object>(){ {"physDmg", this.RangedAttack.Physical }, {"elecDmg", this.RangedAttack.Electrical }, {"thermDmg", this.RangedAttack.Thermal } }) },
					targetType = SkillTargetType.Enemy,
					rangeType = SkillRangeType.Ranged,
					projectileType = ProjectileType.Bullet,
					projectileSpeed = this.RangedAttack.BulletSpeed,
					projectileRange = this.RangedAttack.Range,
					projectilePrefab = rMas.RangedProjectilePrefab,
					projectileFXPreset = rMas.RangedProjectileFXPreset,
				},
			};

			internalSkills.Add (_meleeSkill);
			internalSkills.Add (_rangedSkill);
			// Null when no skill is user-activated; the two basic attacks are Auto, so they never
			// qualify.
			_userSkill = internalSkills.FirstOrDefault (delegate (SkillModel s) {
				return s.activationType == SkillActivationType.User;
			});
		}
	}

	[Serializable]
	public class DebugTeam
	{
		public List<DebugRobot> robots;
	}

	[Serializable]
	public class DebugBattle
	{
		/// <summary>
		/// Kept out of the Inspector; DebugBattleRunner starts the battle on the first Update that
		/// sees it true, then clears it.
		/// </summary>
		[HideInInspector]
		public bool runNow;

		[BattlefieldIdField]
		public int battlefieldId;

		public DebugTeam playerTeam;
		public DebugTeam enemyTeam;
		public int waveTimeLimit = 90;
	}

	/// <summary>
	/// Lets a DebugBattle be stored as an asset.
	/// </summary>
	public class DebugBattleHolder : ScriptableObject
	{
		public DebugBattle battle;
	}
}
