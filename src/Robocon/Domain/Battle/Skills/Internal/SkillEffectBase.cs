/*
 * Base for skill effects, which exist as archetypes built from a skill and a model, with a null
 * Archetype, and as instances built by the copy constructor that point back at what they copied.
 * Every public lifecycle call refuses to run on an archetype and delegates to an overridable
 * Primitive hook, most of which by default play a named effect on the target. Setup binds a
 * simulation, source and target and loads the FX preset. Copy rebinds an instance into another
 * simulation, and Dispose releases the looping effect and clears the binding. The nested Factory
 * reads level-scaled parameters from the model's args.
 */
using System;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Serialization;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.Skills.Internal {
public abstract class SkillEffectBase : IDisposable, ICloneable, ISkillEffect, IComparable<ISkillEffect> {
	/// <summary>
	/// Timeout used when there is no model to supply fxTimeout.
	/// </summary>
	private const float _fxDefaultTimeout = 3; // in seconds
	/// <summary>
	/// Shared by all instances and incremented atomically, so each instance gets a distinct number
	/// for ToString.
	/// </summary>
	private static int _instanceCounter;

	private          int         _instanceNumber;
	protected        IFXPreset   _fxPreset;
	private          IFX         _loopFX;

	public abstract object Clone();
	public abstract void   OnTurnBegan();
	public abstract void   OnTurnEnded();

	protected SkillEffectBase() { _instanceNumber = System.Threading.Interlocked.Increment(ref _instanceCounter); }

	protected SkillEffectBase(ISkill skill, SkillEffectModel model) : this() {
		Skill = skill;
		Model = model;
	}

	/// <summary>
	/// Copies Skill and Model and makes the copied object this instance's Archetype.
	/// </summary>
	protected SkillEffectBase(SkillEffectBase other) : this(other.Skill, other.Model) { Archetype = other; }

	public event System.Action Expired;

	#region ISkillEffect

	/// <summary>
	/// Null marks an archetype, which the lifecycle methods reject.
	/// </summary>
	public ISkillEffect Archetype      { get; private set; }
	public int          Id             => Model.id;
	public ISkill       Skill          { get; private set; }
	public SkillEffectModel             Model          { get; private set; }
	public HitInfo      HitInfo        { get; private set; }
	public SkillEffectType              Type           => Model.type;
	/// <summary>
	/// One bit per effect type; for example, a Type whose value is 3 gives 1 &lt;&lt; 3 = 8.
	/// </summary>
	public SkillEffectFlags             Flags          => (SkillEffectFlags)(1 << (int)Type);
	public IBattleParticipant           Source         { get; private set; }
	public IBattleParticipant           Target         { get; private set; }
	public bool         IsExpired      { get; private set; }
	public virtual bool IsStackable    => true;
	protected IBattleSimulation Simulation { get; private set; }

	public void Copy(ISkillEffect from, IBattleSimulation toSimulation) {
		if (toSimulation == null) { throw new ArgumentNullException(nameof(toSimulation)); }

		if (Archetype == null) { throw new InvalidOperationException("Can't copy into an archetype!"); }

		// Source and destination must share the same archetype object.
		if (!ReferenceEquals(Archetype, from.Archetype)) { throw new InvalidOperationException("Can't copy from a different archetype!"); }

		if (!(from is SkillEffectBase castFrom)) { throw new InvalidOperationException("Can't copy from a non SkillEffectBase!"); }

		Simulation = toSimulation;
		// Participants are resolved in toSimulation through their refs, so the copy refers to that
		// simulation's participants.
		Source     = Simulation.GetParticipant(castFrom.Source.GetRef());
		Target     = Simulation.GetParticipant(castFrom.Target.GetRef());
		// ReSharper disable once PossibleNullReferenceException
		HitInfo   = new HitInfo(Simulation.GetParticipant(castFrom.HitInfo.target.GetRef()), castFrom.HitInfo.position, castFrom.HitInfo.normal);
		IsExpired = castFrom.IsExpired;
		_fxPreset = castFrom._fxPreset;
		// Subclass state is copied after the base fields are in place.
		CopyPrimitive(castFrom);
	}

	protected virtual void CopyPrimitive(SkillEffectBase from) { }

	public void Setup(IBattleSimulation simulation, IBattleParticipant source, IBattleParticipant target) {
		if (Archetype == null) { throw new InvalidOperationException(); }

		Simulation = simulation;
		Source     = source;
		Target     = target;
		// The preset stays null when the simulation has no repository or there is no model.
		if (Simulation.FXPresetRepo != null && Model != null) { _fxPreset = Simulation.FXPresetRepo.Get(Model.fxPreset); }

		SetupPrimitive();
	}

	protected virtual void SetupPrimitive() { }

	public void Dispose() {
		if (Archetype == null) { throw new InvalidOperationException(); }

		if (_loopFX != null) {
			_loopFX.Dispose();
			_loopFX = null;
		}

		// The finally block clears the binding even when a subclass hook throws.
		try { DisposePrimitive(); }
		finally {
			Simulation = null;
			Source     = null;
			Target     = null;
			HitInfo    = default(HitInfo);
			IsExpired  = false;
			_fxPreset  = null;
		}
	}

	protected virtual void DisposePrimitive() { }

	/// <summary>
	/// IsExpired is set before Expired fires, so handlers already see the effect as expired.
	/// </summary>
	protected void Expire() {
		IsExpired = true;
		Expired?.Invoke();
	}

	public bool Apply(HitInfo hitInfo, System.Action callback = null) {
		if (Archetype == null) { throw new InvalidOperationException(); }

		// Dead or dying targets are rejected before HitInfo is recorded.
		if (!IsValidTarget(Target)) { return false; }

		HitInfo = hitInfo;
		if (!ApplyPrimitive(callback)) { return false; }

		// The looping effect starts only after the subclass accepts the apply, and it clears its
		// own field when it ends.
		_loopFX = PlayFX("_loop", Target, () => _loopFX = null);
		return true;
	}

	protected virtual bool ApplyPrimitive(System.Action callback) {
		PlayFX("_apply", Target, callback);
		return true;
	}

	/// <summary>
	/// Only Apply checks this; Fail, Counter, Discard and Refresh run on any target.
	/// </summary>
	protected virtual bool IsValidTarget(IBattleParticipant target) { return !target.IsDead && !target.IsDying; }

	public void Fail(System.Action callback = null) {
		if (Archetype == null) { throw new InvalidOperationException(); }

		FailPrimitive(callback);
	}

	protected virtual void FailPrimitive(System.Action callback) { PlayFX("_fail", Target, callback); }

	public void Counter(HitInfo hitInfo, System.Action callback = null) {
		if (Archetype == null) { throw new InvalidOperationException(); }

		HitInfo = hitInfo;
		CounterPrimitive(callback);
	}

	protected virtual void CounterPrimitive(System.Action callback) { PlayFX("_counter", Target, callback); }

	public void Discard(ISkillEffect other, HitInfo hitInfo, System.Action callback = null) {
		if (Archetype == null) { throw new InvalidOperationException(); }

		HitInfo = hitInfo;
		DiscardPrimitive(other, callback);
	}

	protected virtual void DiscardPrimitive(ISkillEffect other, System.Action callback) { PlayFX("_discard", Target, callback); }

	public void Refresh(ISkillEffect other, System.Action callback = null) {
		if (Archetype == null) { throw new InvalidOperationException(); }

		RefreshPrimitive(other, callback);
	}

	/// <summary>
	/// By default, a refresh plays the "_counter" effect name.
	/// </summary>
	protected virtual void RefreshPrimitive(ISkillEffect other, System.Action callback) { PlayFX("_counter", Target, callback); }

	public void Remove() {
		if (Archetype == null) { throw new InvalidOperationException(); }

		if (_loopFX != null) {
			_loopFX.Dispose();
		}

		RemovePrimitive();
	}

	protected virtual void RemovePrimitive() { PlayFX("_remove", Target, null); }

	protected IFX PlayFX(string fxName, IBattleParticipant target = null, System.Action callback = null) {
		return PlayFX(fxName, 0f, target, callback);
	}

	protected IFX PlayFX(string fxName, float delay, IBattleParticipant target = null, System.Action callback = null) {
		// Picks the model's timeout when there is a model, else the default of 3 seconds.
		float timeout = this.Model?.fxTimeout ?? _fxDefaultTimeout;
		return PlayFX(fxName, delay, timeout, target, callback);
	}

	protected IFX PlayFX(string fxName, float delay, float timeout, IBattleParticipant target = null, System.Action callback = null) {
		var fxComponent = target?.GetComponent<IFXComponent>();
		// Without a target or an FX component, the callback runs at once and null is returned, so
		// callers waiting on it continue.
		if (fxComponent == null) {
			callback?.Invoke();
			return null;
		}

		return fxComponent.PlayOneShot(_fxPreset,
		                               fxName,
		                               0,
		                               timeout,
		                               this,
		                               callback);
	}

	public virtual bool Counters(ISkillEffect other) { return false; }

	public virtual bool Equivals(ISkillEffect other) { return false; }

	public virtual int CompareTo(ISkillEffect other) { return 0; }

	public virtual bool Equals(ISkillEffect other) {
		// Two instances copied from the same archetype compare equal.
		return ReferenceEquals(this, other) || Archetype == other.Archetype;
	}

	public override string ToString() {
		return $"[{_instanceNumber}] {Id} {Type}, IsExpired: {IsExpired}";
	}

	#endregion ISkillEffect

	public virtual float CalculateChanceToHit(IBattleSimulation simulation, IBattleParticipant source, IBattleParticipant target) { return 1; }

	public static class Factory {
		/// <summary>
		/// Reads the raw key without level growth.
		/// </summary>
		public static bool GetParameter<T>(SkillEffectModel model, string name, ref T value) {
			return ConversionUtils.ReadAs(model.args, name, ref value);
		}

		/// <summary>
		/// The "min" key takes precedence over the plain key, and false is returned when neither
		/// exists. The optional "grw" key adds growth per level above 1. For example, min2 with
		/// grw0.5 at level 4 gives 2 + 3 * 0.5 = 3.5, and levels 0 or 1 add no growth.
		/// </summary>
		public static bool GetParameter(int level, SkillEffectModel model, string name, ref float value) {
			if (!GetParameter(model, $"min{name}", ref value) &&
			    !GetParameter(model, name, ref value)) {
				return false;
			}

			float grw = 0;
			if (ConversionUtils.ReadAs(model.args, $"grw{name}", ref grw)) { value += Mathf.Max(0, level - 1) * grw; }
			return true;
		}

		/// <summary>
		/// Same lookup and growth as the float overload, with integer growth.
		/// </summary>
		public static bool GetParameter(int level, SkillEffectModel model, string name, ref int value) {
			if (!GetParameter(model, $"min{name}", ref value) &&
			    !GetParameter(model, name, ref value)) {
				return false;
			}

			int grw = 0;
			if (ConversionUtils.ReadAs(model.args, $"grw{name}", ref grw)) { value += Mathf.Max(0, level - 1) * grw; }
			return true;
		}
	}
}
}
