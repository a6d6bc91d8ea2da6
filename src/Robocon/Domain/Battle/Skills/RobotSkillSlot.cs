namespace BridaFen.Robocon.Domain.Battle.Skills
{
	/// <summary>
	/// Slot of a robot skill in master data.
	/// </summary>
	public enum RobotSkillSlot
	{
		None,
		NormalSkill,
		SuperSkill
	}
}
