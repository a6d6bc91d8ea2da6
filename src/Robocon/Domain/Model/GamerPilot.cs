/*
 * Wraps a player's pilot record from JSON and resolves its master Pilot and skills through the
 * shared MasterData. Whether a skill is unlocked depends on the master grade. The comparers order
 * pilots in ascending order by a master stat or by the time the pilot was obtained.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
	public class GamerPilot : ICloneable
	{
		public GamerPilot()
		{}

		[JsonProperty("pilotId")]
		public int PilotId { get; set; }

		[JsonProperty("obtainedAt")]
		public int ObtainedAt { get; set; }

		[JsonProperty("skills")]
		public Dictionary<string, GamerPilotSkill> Skills { get; set; }

		/// <summary>
		/// A shallow copy: the clone shares the same Skills dictionary instance, so editing one's
		/// skills changes the other's.
		/// </summary>
		public Object Clone()
		{
			var origin = new GamerPilot();
			return Clone(origin);
		}

		/// <summary>
		/// Writes this pilot's fields into the given instance and returns that same instance.
		/// </summary>
		public Object Clone(GamerPilot clone)
		{
			clone.PilotId = this.PilotId;
			clone.ObtainedAt = this.ObtainedAt;
			clone.Skills = this.Skills;
			return clone;
		}

		/// <summary>
		/// Null for id zero or for an id missing from the master Pilot table.
		/// </summary>
		public Pilot MasterPilot
		{
			get
			{
				if (PilotId == 0)
					return null;
				var mdata = SuperNovaModelManager.Instance.Get<MasterData>();
				if (mdata.Pilot.ContainsKey(PilotId))
					return mdata.Pilot[PilotId];
				else
					return null;
			}
		}

		/// <summary>
		/// Reads through MasterPilot, so it throws when that is null; the pilot id must be known.
		/// </summary>
		public int Grade
		{
			get { return MasterPilot.Grade; }
		}

		/// <summary>
		/// A skill unlocks once the pilot's grade reaches the skill's ReqGrade; for example, grade
		/// 3 against ReqGrade 3 is unlocked and grade 2 is not.
		/// </summary>
		public bool IsSkillUnlocked(GamerPilotSkill skill)
		{
			if (skill == null)
				return false;
			var ps = skill.PilotSkill;
			var reqGrade = ps.ReqGrade;
			return Grade >= reqGrade;
		}

		/// <summary>
		/// Null when Skills is null; otherwise an array, possibly empty, of the skills that pass
		/// IsSkillUnlocked.
		/// </summary>
		public GamerPilotSkill[] UnlockedSkills
		{
			get
			{
				if (Skills == null)
					return null;
				var unlocked = new List<GamerPilotSkill>();
				foreach (var gskill in Skills.Values)
				{
					if (IsSkillUnlocked(gskill))
						unlocked.Add(gskill);
				}
				return unlocked.ToArray();
			}
		}

		/// <summary>
		/// Compares only module counts: UserCount 5 against UpgradeModuleCount 4 gives true. A
		/// pilot with no required module can never upgrade here.
		/// </summary>
		public bool CanUpgradeIndependentOfCash()
		{
			var pmod = MasterPilot.RequiredModule;
			if (pmod == null)
				return false;
			return (pmod.UserCount >= MasterPilot.UpgradeModuleCount);
		}
	}

	/// <summary>
	/// Like each comparer below, this sorts in ascending order and needs a non-null MasterPilot on
	/// both arguments.
	/// </summary>
	public class GamerPilotAgilityComparer : Comparer<GamerPilot>
	{
		public override int Compare(GamerPilot a, GamerPilot b)
		{
			return a.MasterPilot.Agility.CompareTo(b.MasterPilot.Agility);
		}
	}

	public class GamerPilotAttackComparer : Comparer<GamerPilot>
	{
		public override int Compare(GamerPilot a, GamerPilot b)
		{
			return a.MasterPilot.Atk.CompareTo(b.MasterPilot.Atk);
		}
	}

	public class GamerPilotDefenseComparer : Comparer<GamerPilot>
	{
		public override int Compare(GamerPilot a, GamerPilot b)
		{
			return a.MasterPilot.Defense.CompareTo(b.MasterPilot.Defense);
		}
	}

	public class GamerPilotGradeComparer : Comparer<GamerPilot>
	{
		public override int Compare(GamerPilot a, GamerPilot b)
		{
			return a.MasterPilot.Grade.CompareTo(b.MasterPilot.Grade);
		}
	}

	public class GamerPilotHpComparer : Comparer<GamerPilot>
	{
		public override int Compare(GamerPilot a, GamerPilot b)
		{
			return a.MasterPilot.Hp.CompareTo(b.MasterPilot.Hp);
		}
	}

	public class GamerPilotNameComparer : Comparer<GamerPilot>
	{
		public override int Compare(GamerPilot a, GamerPilot b)
		{
			return a.MasterPilot.Name.CompareTo(b.MasterPilot.Name);
		}
	}

	/// <summary>
	/// Ascending by ObtainedAt, so the earliest obtained pilot sorts first.
	/// </summary>
	public class GamerPilotNewestComparer : Comparer<GamerPilot>
	{
		public override int Compare(GamerPilot a, GamerPilot b)
		{
			return a.ObtainedAt.CompareTo(b.ObtainedAt);
		}
	}


	public class GamerPilotSkill
	{
		public GamerPilotSkill()
		{
		}

		[JsonProperty("skillId")]
		public int SkillId {get; set;}

		[JsonProperty("level")]
		public int Level {get; set;}

		/// <summary>
		/// Indexes the master table directly, so an unknown SkillId throws instead of returning
		/// null.
		/// </summary>
		public PilotSkill PilotSkill
		{
			get
			{
				var mdata = SuperNovaModelManager.Instance.Get<MasterData>();
				return mdata.PilotSkill[SkillId];
			}
		}

		public SkillLevel SkillLevel
		{
			get
			{
				return GetSkillLevelForLevel(Level);
			}
		}

		public SkillLevel NextSkillLevel
		{
			get
			{
				return GetSkillLevelForLevel(Level + 1);
			}
		}

		/// <summary>
		/// True when the master table has no entry for Level + 1; with levels 1 to 5 defined, a
		/// skill at level 5 is at max.
		/// </summary>
		public bool IsMaxLevel
		{
			get { return NextSkillLevel == null; }
		}

		public bool IsUpgradable
		{
			get { return !IsMaxLevel; }
		}

		private SkillLevel GetSkillLevelForLevel(int level)
		{
			if (!PilotSkill.SkillLevels.ContainsKey(level))
				return null;
			return PilotSkill.SkillLevels[level];
		}

		public int Slot
		{
			get { return PilotSkill.Slot; }
		}
	}
}
