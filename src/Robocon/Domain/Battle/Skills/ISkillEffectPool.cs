namespace BridaFen.Robocon.Domain.Battle.Skills
{
	/// <summary>
	/// A specialized object pool that is responsible for managing
	/// references to all simulation-specific clones of skill effects.
	/// </summary>
    public interface ISkillEffectPool
    {

		/// <summary>
		/// Hands out a clone of the archetype. Clones must go back through Return and never be
		/// disposed directly.
		/// </summary>
		ISkillEffect Take(ISkillEffect archetype);
			
		void Return(ISkillEffect clone);
    }
}
