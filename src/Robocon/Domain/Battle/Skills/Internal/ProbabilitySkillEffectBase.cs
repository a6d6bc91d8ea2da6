/*
 * Gates whether a skill effect lands on the target's level. A target at or below _successLevel is
 * always affected; above it, the chance falls linearly to _minProbability at _maxLevel.
 * ApplyPrimitive rolls with the simulation's random source and plays "_apply" only on success,
 * while CalculateChanceToHit returns the same chance without rolling. The turn hooks throw, so
 * subclasses that get turn notifications must override them.
 */
using System;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Battle.Skills.Internal {
public abstract class ProbabilitySkillEffectBase : SkillEffectBase {
	private readonly float _minProbability;
	private readonly float _successLevel;
	private readonly int   _maxLevel;

	protected ProbabilitySkillEffectBase(ISkill skill, SkillEffectModel model, float minProbability, float successLevel, int maxLevel) :
	        base(skill, model) {
		_minProbability = minProbability;
		_successLevel   = successLevel;
		_maxLevel       = maxLevel;
	}

	protected ProbabilitySkillEffectBase(ProbabilitySkillEffectBase other) : this(other, other._minProbability, other._successLevel, other._maxLevel) { }

	private ProbabilitySkillEffectBase(SkillEffectBase other, float minProbability, float successLevel, int maxLevel) :
	        base(other) {
		_minProbability = minProbability;
		_successLevel   = successLevel;
		_maxLevel       = maxLevel;
	}

	protected override bool ApplyPrimitive(Action callback) {
		if (!CheckProbability()) {
			return false;
		}

		PlayFX($"_apply", Target, callback);
		return true;
	}

	protected virtual bool CheckProbability() {
		// Without a random source, every check passes.
		if (Simulation.Random == null) { return true; }

		// Out-of-range settings make the effect fail rather than throw.
		if (_minProbability < 0 || _minProbability > 1) { return false; }

		// A success level above the max level is rejected; one equal to it (the factories'
		// default) succeeds at every level.
		if (_successLevel < 0 || _successLevel > _maxLevel) { return false; }

		if (_maxLevel <= 0) { return false; }

		// These shortcuts also keep GetProbability from dividing by zero when _successLevel equals
		// _maxLevel.
		if (_minProbability == 1 || _successLevel == _maxLevel) { return true; }

		// The target's Stats must implement IRobotStats.
		var probability = GetProbability(((IRobotStats)Target.Stats).Level, _successLevel, _minProbability, _maxLevel);
		return Simulation.Random.NextDouble() < probability;
	}

	/// <summary>
	/// For example, target level 8, success level 4, min probability 0.2 and max level 10 give 1 -
	/// 0.8 * 4 / 6 ≈ 0.47; at level 10 the result is 0.2.
	/// </summary>
	public static float GetProbability(int targetLevel, float successLevel, float minProbability, int maxLevel) {
		if (targetLevel <= successLevel) { return 1; }

		return 1 - (1 - minProbability) * (targetLevel - successLevel) / (maxLevel - successLevel);
	}

	#region ISkillEffect

	/// <summary>
	/// Mirrors CheckProbability's checks for a given target but needs no simulation random source.
	/// </summary>
	public override float CalculateChanceToHit(IBattleSimulation simulation, IBattleParticipant source, IBattleParticipant target) {
		if (_minProbability < 0 || _minProbability > 1) { return 0; }

		if (_successLevel < 0 || _successLevel > _maxLevel) { return 0; }

		if (_maxLevel <= 0) { return 0; }

		if (_minProbability == 1 || _successLevel == _maxLevel) { return 1; }

		return GetProbability(((IRobotStats)target.Stats).Level, _successLevel, _minProbability, _maxLevel);
	}

	public override void OnTurnBegan() { throw new InvalidOperationException(); }

	public override void OnTurnEnded() { throw new InvalidOperationException(); }

	#endregion

	protected static class Factory {
		/// <summary>
		/// The default of 1 makes the effect always land when the model has no "minProb" key.
		/// </summary>
		public static float GetMinProbability(int level, SkillEffectModel model, float defaultProbability = 1f) {
			float value = 0;
			if (!SkillEffectBase.Factory.GetParameter(level, model, "minProb", ref value)) {
				value = defaultProbability;
			}

			return value;
		}

		public static float GetSuccessLevel(int level, SkillEffectModel model, float defaultSuccessLevel) {
			float value = 0;
			if (!SkillEffectBase.Factory.GetParameter(level, model, "succLvl", ref value)) {
				value = defaultSuccessLevel;
			}

			return value;
		}
	}
}
}
