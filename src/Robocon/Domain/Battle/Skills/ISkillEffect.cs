/*
 * Skill effect that is cloneable and links back to its Archetype. It can be copied into another
 * simulation and set up with a source and target. It is then applied, failed, refreshed,
 * discarded, countered or removed, and is told when turns begin and end.
 */
using System;
using BridaFen.Serialization;
using BridaFen.TimeModule;

namespace BridaFen.Robocon.Domain.Battle.Skills
{

	/// <summary>
	/// IComparable lets a list of effects sort without a separate comparer.
	/// </summary>
	public interface ISkillEffect : IDisposable, ICloneable, IComparable<ISkillEffect>
    {

		event Action Expired;
        
        ISkillEffect Archetype { get; }

		int Id { get; }

        SkillEffectModel Model { get; }

        SkillEffectType Type { get; }

        SkillEffectFlags Flags { get; }

		ISkill Skill { get; }

        IBattleParticipant Source { get; }

		IBattleParticipant Target { get; }

        bool IsExpired { get; }

        bool IsStackable { get; }

        void Copy(ISkillEffect from, IBattleSimulation toSimulation);

        void Setup(IBattleSimulation simulation, IBattleParticipant source, IBattleParticipant target);

        bool Counters(ISkillEffect other);

        /// <summary>
        /// This Equals overload is separate from Equals(object); default equality comparers for
        /// ISkillEffect call Equals(object), not this overload.
        /// </summary>
        bool Equals(ISkillEffect other);

        bool Equivals(ISkillEffect other);

        // Game logic
        bool Apply(HitInfo hitInfo, Action callback = null);

        void Fail(Action callback = null);

		void Refresh(ISkillEffect other, Action callback = null);

        void Discard(ISkillEffect other, HitInfo hitInfo, Action callback = null);

		void Counter(HitInfo hitInfo, Action callback = null);

        void Remove();

        void OnTurnBegan();

        void OnTurnEnded();

        float CalculateChanceToHit(IBattleSimulation simulation,
            IBattleParticipant source, IBattleParticipant target);
	}
}
