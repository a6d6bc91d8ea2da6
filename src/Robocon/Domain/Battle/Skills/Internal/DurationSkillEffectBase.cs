/*
 * Gives a probability-gated skill effect a lifetime counted in the target's turns. A tick comes
 * either from OnTurnBegan or from OnTurnEnded, chosen by _ticksOnEndOfTurns. Each tick increments
 * TurnCount, runs TickPrimitive and expires the effect once TurnCount exceeds _duration, while a
 * negative duration never expires. Refresh restarts the count, Dispose clears it, and Copy carries
 * it into another simulation.
 */
using System;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.Skills.Internal {
public abstract class DurationSkillEffectBase : ProbabilitySkillEffectBase {
	protected readonly int  _duration;
	protected readonly bool _ticksOnEndOfTurns;

	protected DurationSkillEffectBase(ISkill skill, SkillEffectModel model, int duration, bool ticksOnEndOfTurns) :
	        this(skill, model, 0, 0, 0, duration, ticksOnEndOfTurns) { }

	/// <summary>
	/// Ticks at the start of the target's turns.
	/// </summary>
	protected DurationSkillEffectBase(ISkill skill, SkillEffectModel model, int duration) :
	        this(skill, model, duration, false) { }

	/// <summary>
	/// Ticks at the start of the target's turns, so a stun of duration 1 takes exactly one turn.
	/// </summary>
	protected DurationSkillEffectBase(ISkill skill, SkillEffectModel model, float minProbability, float successLevel, int maxLevel, int duration) :
	        this(skill, model, minProbability, successLevel, maxLevel, duration, false) { }

	protected DurationSkillEffectBase(ISkill skill, SkillEffectModel model, float minProbability, float successLevel, int maxLevel, int duration, bool ticksOnEndOfTurns) :
	        base(skill, model, minProbability, successLevel, maxLevel) {
		_duration         = duration;
		_ticksOnEndOfTurns = ticksOnEndOfTurns;
	}

	/// <summary>
	/// The copy path goes through the private constructor, so the base copy constructor links the
	/// new object to the one it copies.
	/// </summary>
	protected DurationSkillEffectBase(DurationSkillEffectBase other) : this(other, other._duration, other._ticksOnEndOfTurns) { }

	private DurationSkillEffectBase(ProbabilitySkillEffectBase other, int duration, bool ticksOnEndOfTurns) :
	        base(other) {
		_duration         = duration;
		_ticksOnEndOfTurns = ticksOnEndOfTurns;
	}

	protected int TurnCount { get; private set; }
	/// <summary>
	/// For example, a duration of 3 after one tick leaves 2; the value is -1 on the tick that
	/// expires the effect.
	/// </summary>
	public int TurnsRemaining => _duration - TurnCount;

	protected override void CopyPrimitive(SkillEffectBase from) {
		if (!(from is DurationSkillEffectBase castFrom)) { throw new InvalidOperationException("Can't copy from non DurationSkillEffectBase"); }

		TurnCount = castFrom.TurnCount;
	}

	protected override void DisposePrimitive() { TurnCount = 0; }

	protected override void RefreshPrimitive(ISkillEffect other, Action callback) {
		TurnCount = 0;
		base.RefreshPrimitive(other, callback);
	}

	public override void OnTurnBegan() {
		if (_ticksOnEndOfTurns) {
			return;
		}

		Tick();
	}

	public override void OnTurnEnded() {
		if (!_ticksOnEndOfTurns) {
			return;
		}

		Tick();
	}

	private void Tick() {
		// Only instances copied from an archetype may tick.
		if (Archetype == null) {
			throw new InvalidOperationException();
		}

		TurnCount++;
		TickPrimitive();
		// Expiry comes one tick after TurnCount reaches _duration. With a duration of 1, the first
		// tick leaves the effect active for that turn and the second tick expires it. With a
		// duration of 0, the first tick expires it.
		if (_duration >= 0 && TurnCount > _duration) {
			Expire();
		}
	}

	protected virtual void TickPrimitive() { }

	public override string ToString() {
		return $"{base.ToString()}, TurnsRemaining: {TurnsRemaining}";
	}

	protected static class Factory {
		/// <summary>
		/// Reads "dur" with per-level growth through SkillEffectBase.Factory and falls back to
		/// defaultDuration when the model has no such key.
		/// </summary>
		public static int GetDuration(int level, SkillEffectModel model, int defaultDuration = 0) {
			int value = 0;
			if (!SkillEffectBase.Factory.GetParameter(level, model, "dur", ref value)) {
				value = defaultDuration;
			}

			return value;
		}
	}
}
}
