/*
 * Maps an effect type to a single-bit flag: a type with value 3 gives 1 << 3 = 8.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
	public static class SkillEffectType_Extension
	{
		public static SkillEffectFlags GetMask(this SkillEffectType self)
		{
			return (SkillEffectFlags) (1 << (int) self);
		}
	}
}
