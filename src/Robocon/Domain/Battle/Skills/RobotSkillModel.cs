/*
 * Holds a robot's normal or super skill, filled from its master record and a level, plus the
 * robot's name, gauge, range, animation and icon settings. When the master data has grid patterns
 * and the skill gives a nonzero pattern id, GetEffectPattern parses that pattern's text into an
 * effect pattern; otherwise effectPattern stays EffectPattern.Null.
 */
using System;
using System.Collections.Generic;
using ThriftMasterData;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class RobotSkillModel : SkillModel
	{
		public int gauge;
		public int range;
		public string animation;
		public int? animationVariant;
		public bool? useRandomVariant;
		public string hexIcon;
		public bool rotateIcon;

		public EffectPattern effectPattern = EffectPattern.Null;

		public RobotSkillModel ()
		{
		}

		public RobotSkillModel (ThriftMasterData.RobotSkill master, int level)
		{
			MasterData data = SuperNovaModelManager.Instance.Get<MasterData>();

			id = master.Id;
			// Slots other than these two leave type unchanged.
			switch ((RobotSkillSlot)master.Slot) {
			case RobotSkillSlot.NormalSkill: type = SkillType.NormalSkill; break;
			case RobotSkillSlot.SuperSkill: type = SkillType.SuperSkill; break;
			}
			Setup(data.Skill[master.SkillId], level);

			ThriftMasterData.Robot robotMaster = data.GetUniqueRobotsDictionary(null)[master.FamilyId];
			ownerName = robotMaster.Name;
			gauge = master.Gauge;
			targetType = (SkillTargetType)master.TargetType;
			range = master.Range;
			animation = master.Animation;
			// An unset variant becomes null instead of zero.
			animationVariant = master.__isset.animationVariant ? (int?) master.AnimationVariant : default(int?);
			hexIcon = master.HexIcon;
			rotateIcon = master.RotateIcon;

			if (data.__isset.gridPattern && master.GridPatternId != 0)
			{
				GridPattern pattern = data.GridPattern[master.GridPatternId];
				// A parse failure is swallowed, leaving effectPattern as EffectPattern.Null.
				try
				{
					effectPattern = GetEffectPattern(pattern);
				}
				catch (Exception)
				{
				}
			}
		}

		public static EffectPattern GetEffectPattern(ThriftMasterData.GridPattern grid)
		{
			string encoded = grid.Grids;
			// For example, "[0,1;2,3]" trims to "0,1;2,3", splits into 0, 1, 2, 3 and yields cells
			// (0,1) and (2,3). A trailing unpaired number is read as x but never added.
			encoded = encoded.Trim('[', ']', ' ');
			string[] components = encoded.Split(new string[] { ";", "," }, StringSplitOptions.RemoveEmptyEntries);
			var cells = new List<CellCoordinates>(components.Length / 2);
			int x = 0;
			int y = 0;
			for(int i = 0; i < components.Length; i++)
			{
				string component = components[i];
				if(i % 2 == 0)
				{ //x coord
					x = int.Parse(component);
				}
				else 
				{ // y coord
					y = int.Parse(component);
					cells.Add(new CellCoordinates(x, y));
				}
			}
			var pattern = new CellPattern(cells, CellCoordinates.zero);
			return new EffectPattern(pattern);
		}
	}
}
