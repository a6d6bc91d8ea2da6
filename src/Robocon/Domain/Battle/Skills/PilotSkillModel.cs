/*
 * Builds a pilot skill from its master record and a level. Shared skill data comes from Setup on
 * the master's skill entry, then pilot-only fields are copied, and the owner name is read from the
 * pilot found by family id.
 */
using BridaFen.Common;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public class PilotSkillModel : SkillModel
	{
		public SkillActivationType activationType;
		public double[] probabilities;
		public int activationLimit;
		public string pilotPhrase;

		public PilotSkillModel() { }

		public PilotSkillModel(ThriftMasterData.PilotSkill master, int level)
		{
			MasterData data = SuperNovaModelManager.Instance.Get<MasterData>();

			id = master.Id;
			Setup(data.Skill[master.SkillId], level);
			activationType = (SkillActivationType)master.ActivationType;
			// A missing probability list stays null rather than becoming an empty array.
			probabilities = master.Probabilities == null ? null : master.Probabilities.ToArray();
			activationLimit = master.ActivationLimit;
			targetType = (SkillTargetType)master.TargetType;
			pilotPhrase = master.PilotPhrase;
			Pilot pilotMaster = data.GetUniquePilot(master.FamilyId);
			ownerName = pilotMaster.Name;
			type = SkillType.PilotSkill;
		}
	}
}
