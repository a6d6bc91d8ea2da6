/*
 * Each method forwards to the SkillEffectChecker method of the same name, so
 * participant.IsStunned() gives exactly what SkillEffectChecker.IsStunned(participant) gives.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
	/// <summary>
	/// SkillEffectChecker's status checks as calls on the participant.
	/// </summary>
	public static class IBattleParticipant_SkillEffectExtension
	{
		public static bool IsStunned(this IBattleParticipant self)
		{
			return SkillEffectChecker.IsStunned(self);
		}

		public static bool IsSilenced(this IBattleParticipant self)
		{
			return SkillEffectChecker.IsSilenced(self);
		}

		public static bool IsCharmed(this IBattleParticipant self)
		{
			return SkillEffectChecker.IsCharmed(self);
		}

		public static bool IsHealBlocked(this IBattleParticipant self)
		{
			return SkillEffectChecker.IsHealBlocked(self);
		}
	}
}
