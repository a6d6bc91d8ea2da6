namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public static class SkillTargetType_Extension
	{
		/// <summary>
		/// How many targets a skill of this type hits at most: one for Self, Ally and Enemy, and 0,
		/// meaning no limit, for the Nearby, Area and All types.
		/// </summary>
		public static int GetTargetLimit(this SkillTargetType self)
		{
			switch (self)
			{
				case SkillTargetType.Self:
				case SkillTargetType.Ally:
				case SkillTargetType.Enemy:
					return 1;
				default:
					return 0;
			}
		}
	}
}
