/*
 * Participant component that keeps skill effects. It raises an event for each outcome an effect
 * can have, lists all effects and active effects, counts or tests active ones by type or flags,
 * and adds or removes them.
 */
using System;
using System.Collections.Generic;
using BridaFen.Serialization;

namespace BridaFen.Robocon.Domain.Battle.Skills
{

    public interface ISkillEffectManager : IBattleParticipantComponent
    {

        event Action<ISkillEffect> SkillEffectApplied;

        event Action<ISkillEffect> SkillEffectFailed;

        event Action<ISkillEffect> SkillEffectRefreshed;

        event Action<ISkillEffect> SkillEffectDiscarded;

        event Action<ISkillEffect> SkillEffectCountered;

        event Action<ISkillEffect> SkillEffectRemoved;

        IEnumerable<ISkillEffect> Effects { get; }

        IEnumerable<ISkillEffect> ActiveEffects { get; }

        IEnumerable<ISkillEffect> GetMostRecentActiveEffects(int n);

        int CountActive();

		int CountActive<T>() where T : ISkillEffect;

		/// <summary>
		/// SkillEffectFlags is a flags enum, so a combined value such as NEGATIVE_EFFECTS can be
		/// passed.
		/// </summary>
		int CountActive(SkillEffectFlags type);

		bool IsAnyActive();

		bool IsAnyActive<T>() where T : ISkillEffect;

		bool IsAnyActive(SkillEffectFlags type);

		void Add(IBattleParticipant source, ISkillEffect item, HitInfo hitInfo, Action callback = null);

		/// <summary>
		/// One hitInfo and one callback serve the whole range.
		/// </summary>
		void AddRange(IBattleParticipant source, IEnumerable<ISkillEffect> item, HitInfo hitInfo, Action callback = null);

        void Remove(ISkillEffect item);

        void RemoveAll(Func<ISkillEffect, bool> predicate);

		void Clear();
    }
}
