/*
 * Runs one use of a skill as an enumerator that a caller advances step by step. MoveNext lazily
 * builds a coroutine that plays the primary skill alongside a possible combo attack by a helper,
 * then a possible counter attack from the first target. Each cast pass waits for a charge FX, a
 * blocking cast animation and a caster FX, then fires either projectiles or instant effects.
 * Spawned projectiles and FX go into shared lists, so Pause, UnPause, cancellation and Reset act
 * on all of them. Pre- and post-trigger callbacks fire only while the skill being cast is the
 * operation's own skill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.FX;

using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;



namespace BridaFen.Robocon.Domain.Battle.Skills.Internal
{


	/// <summary>
	/// Implements IEnumerator by hand so that the cancel, pause and source-death checks in MoveNext
	/// run before every step of the inner coroutine.
	/// </summary>
	public class TriggerSkillOperation : IEnumerator
	{
		

		/// <summary>
		/// Seconds passed to PlayOneShot when PlayFX is called without a timeout.
		/// </summary>
		private const float _defaultFXTimeout= 2f;

		/// <summary>
		/// Shared by all instances and pre-incremented in the constructor, so operations are
		/// numbered 1, 2, 3 and so on in creation order, as shown by ToString.
		/// </summary>
		private static int _instanceCounter = 0;
		private int _instanceNumber;

		private readonly IBattleSimulation _simulation;
		private readonly IProjectileFactory _projectileFactory;
		/// <summary>
		/// Lower and upper bounds for the cast animation timeout, applied with Mathf.Clamp in
		/// TriggerSkillCoroutineInternal.
		/// </summary>
		private readonly float _animationSafeTimeout;
		private readonly float _animationMaxTimeout;
	
		
		
		private readonly ISkill _skill;
		private readonly IBattleParticipant _source;
		/// <summary>
		/// Resolved once in the constructor, so later changes to the targets enumerable are not
		/// seen.
		/// </summary>
		private readonly IBattleParticipant[] _targets;
		private readonly Action<ISkill, ParticipantRef> _preTriggeredAction;
		private readonly Action<ISkill, ParticipantRef> _postTriggeredAction;
		/// <summary>
		/// Pause and UnPause forward to every projectile and FX tracked here; cancellation and
		/// Reset dispose the FX and drop both lists, but do not dispose projectiles.
		/// </summary>
		private readonly List<IProjectile> _projectiles;
		private readonly List<IFX> _fxs;
		
		/// <summary>
		/// Created on the first MoveNext that is neither cancelled, paused nor stopped by a dead
		/// source; Reset sets it back to null so the next run starts over.
		/// </summary>
		private IEnumerator _current;
		private bool _isPaused;
		private bool _isCancelled;
	
		#region Constructor
		public TriggerSkillOperation(IBattleSimulation simulation, IProjectileFactory projectileFactory, float animationSafeTimeout, float animationMaxTimeout, ISkill skill, IEnumerable<ParticipantRef> targets, Action<ISkill, ParticipantRef> preTriggeredAction, Action<ISkill, ParticipantRef> postTriggeredAction)
		{
			if (simulation == null)
				throw new ArgumentNullException("simulation");
			if (projectileFactory == null)
				throw new ArgumentNullException("projectileFactory");
			if (targets == null)
				throw new ArgumentNullException("targets");
			if (animationSafeTimeout < 0)
				throw new ArgumentOutOfRangeException("animationSafeTimeout");
			if (animationMaxTimeout < 0)
				throw new ArgumentOutOfRangeException("animationMaxTimeout");
			if (skill == null)
				throw new ArgumentNullException("skill");
			
			this._instanceNumber = ++_instanceCounter;
	
	
			this._simulation = simulation;
			this._projectileFactory = projectileFactory;
			this._animationSafeTimeout = animationSafeTimeout;
			this._animationMaxTimeout = animationMaxTimeout;
	
			this._skill = skill;
			// The source is taken from the skill's own participant rather than passed in.
			this._source = this._simulation.GetParticipant(skill.Participant);
			this._targets = targets.Select(t => this._simulation.GetParticipant(t)).ToArray();
			this._preTriggeredAction = preTriggeredAction;
			this._postTriggeredAction = postTriggeredAction;
	
			this._projectiles = new List<IProjectile>();
			this._fxs = new List<IFX>();
		}
		#endregion
		#region IEnumerator
	
		object IEnumerator.Current
		{
			// Every step yields null, so callers can only learn progress from MoveNext's return
			// value.
			get { return null; }
		}
	
		
	
		#endregion
		#region Props
		public ISkill Skill
		{
			get { return this._skill; }
		}
	
		public IEnumerable<IBattleParticipant> Targets
		{
			get { return _targets; }
		}
		
		public bool IsPaused
		{
			get
			{
				return this._isPaused;
			}
		}
	
		public bool IsCancelled
		{
			get
			{
				return this._isCancelled;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Only sets the flag; disposal of FX and the end of the run happen on the next MoveNext.
		/// </summary>
		public void Cancel()
		{
			this._isCancelled = true;
		}
		
		/// <summary>
		/// FX are disposed before the list is cleared, while projectiles are only dropped from
		/// their list.
		/// </summary>
		public void Reset()
		{
			this._isPaused = false;
			this._isCancelled = false;
			this._current = null;
			this._projectiles.Clear();
	
			foreach (var fx in this._fxs)
			{
				fx.Dispose();
			}
	
			this._fxs.Clear();
		}
		
		#endregion
	
		#region TriggeringSkill
		#region IEnumerator
		public bool MoveNext()
		{
			// Cancellation is checked before pause, so a paused operation that gets cancelled
			// still cleans up and ends on the next call.
			if (this._isCancelled)
			{
				this._projectiles.Clear();
				
				foreach (var fx in this._fxs)
				{
					fx.Dispose();
				}
				this._fxs.Clear();
				return false;
			}
	
			// Reports still running without advancing the coroutine, so no time passes for the
			// cast while paused.
			if (this._isPaused)
			{
				return true;
			}
	
			// Checked on every step, so a source that dies mid-cast ends the operation unless the
			// skill activates on death.
			if (this._source.IsDead && this._skill.ActivationType != SkillActivationType.Death)
			{
				return false;
			}
	
	
	
			if (this._current == null)
			{
				this._current = this.TriggerSkillCoroutine();
			}
	
			return this._current.MoveNext();
		}
		
	
	
		#endregion
	
		public void Pause()
		{
			foreach (var projectile in this._projectiles)
			{
				projectile.Pause();
			}
	
			foreach (var fx in this._fxs)
			{
				fx.Pause();
			}
	
			this._isPaused = true;
		}
		
		public void UnPause()
		{
			foreach (var projectile in this._projectiles)
			{
				projectile.UnPause();
			}
	
			foreach (var fx in this._fxs)
			{
				fx.UnPause();
			}
	
			this._isPaused = false;
		}
		#endregion
	
		/// <summary>
		/// Steps the primary and combo coroutines in lockstep, one step each per frame, and starts
		/// the counter attack only after both have finished.
		/// </summary>
		private IEnumerator TriggerSkillCoroutine()
		{
			// Trigger Primary Skill
			IEnumerator primarySkillCoroutine = this.TriggerSkillCoroutineInternal(this._source, this._targets, this._skill);
			// Is ComboAttack?
			IEnumerator comboSkillCoroutine = this.TriggerComboAttackCoroutine(this._source, this._targets.First());
			
			// wait until all skill actions are done
			var primaryRunning = true;
			var comboRunning = true;
			while (primaryRunning || comboRunning)
			{
				// The && short-circuit stops calling MoveNext on a coroutine once it has returned
				// false; for example, a combo that yields break is stepped once, while the primary
				// keeps going until it ends.
				primaryRunning = primaryRunning && primarySkillCoroutine.MoveNext();
				comboRunning = comboRunning && comboSkillCoroutine.MoveNext();
				yield return null;
			}
	
			// Is CounterAttack?
			IEnumerator counterCoroutine = this.TriggerCounterAttackCoroutine(this._targets.First(), this._source);
			// wait until all skill actions is done
			var counterRunning = true;
			while (counterRunning)
			{
				counterRunning = counterRunning && counterCoroutine.MoveNext();
				yield return null;
			}
		}
	
		/// <summary>
		/// One full cast from source onto targets, shared by the primary, combo and counter paths;
		/// only the combo path passes suppressEffect as true.
		/// </summary>
		private IEnumerator TriggerSkillCoroutineInternal(IBattleParticipant source, IEnumerable<IBattleParticipant> targets, ISkill skill, bool suppressEffect = false)
		{
			// Falls back to null when the repository has no preset for the skill's FX preset key.
			IFXPreset fxPreset = this._simulation.FXPresetRepo.Get(skill.FXPreset, null);
	
			// Start charge FX
			bool chargeFXDone = false;
			// chargeFXDone is set by PlayFX's callback, which also runs at once when the source
			// has no FX component or PlayOneShot throws.
			this.PlayFX(source, fxPreset, "_charge", skill.FXTimeout, () => { chargeFXDone = true; });
	
			int? animationVariant = null;
			float animationTimeout = 0;
			string animationTrigger = null;
			string animationReadyEvent = null;
			
			// attempt to play animation if available, but otherwise skip
			IAnimationComponent animationComponent = source.GetComponent<IAnimationComponent>();
			// Short-circuit: GetAnimationParameters only runs, and only fills the ref values, when
			// the source has an animation component.
			bool isPlayingAnimation = animationComponent != null && GetAnimationParameters(skill, ref animationTrigger, ref animationVariant, ref animationReadyEvent, ref animationTimeout);
			// Example with safe 0.5 and max 3: a playing animation gets 3 from
			// GetAnimationParameters and keeps it, while a skipped one keeps 0 and becomes 0.5.
			animationTimeout = Mathf.Clamp(animationTimeout, this._animationSafeTimeout, this._animationMaxTimeout);
			bool animationReady = false;
			
			if (isPlayingAnimation)
			{
				// The completion callback ignores eventFired, so any call to it lets the cast
				// continue.
				animationComponent.TriggerBlockingAnimation(
				 	animationTrigger, 
					animationVariant,
					animationReadyEvent,
					animationTimeout, 
				 	(eventFired) => {
						animationReady = true;
					}
				);
			} else {
				animationReady = true;
			}
	
			while (!animationReady)
			{
				yield return null;
			}
	
			// Cast start
	
	
			// Start caster FX
			bool castFXDone = false;
			this.PlayFX(source, fxPreset, "_caster", skill.FXTimeout, () => { castFXDone = true; });
			
			// Determine whether skill is dodged or not
			bool dodge = false;
			// Dodge is rolled once, against the first target only, and then applies to every
			// target of this cast; non-dodgeable skills and stunned first targets never dodge.
			if (skill.IsDodgeable && !SkillEffectChecker.IsStunned(targets.First())) 
			{
				float probability = this._simulation.DamageCalculator.DetermineBasicAttackHitChance(source, targets.First());
				dodge = !this._simulation.DamageCalculator.CheckChance(probability, true);
			}
			
			// Trigger skill with or without projectile
			IEnumerator skillCoroutine = null;
			bool done = false;
			// Skills with a projectile type fire one projectile per live target; all others apply
			// their effects directly.
			if (skill.ProjectileType != ProjectileType.None)
			{
				IFXPreset projectileFXPreset = this._simulation.FXPresetRepo.Get(skill.ProjectileFXPreset, null);
				skillCoroutine = this.TriggerSkillProjectileCoroutine(source, targets, skill, projectileFXPreset, dodge, suppressEffect, animationVariant, () => { done = true; });
			}
			else
			{
				skillCoroutine = this.TriggerInstantSkillCoroutine(source, targets, skill, dodge, suppressEffect, () => { done = true; });
			}
	
			// The skill coroutine is drained first; the done flag set by its callback is only
			// waited on at the very end.
			while (skillCoroutine.MoveNext())
			{
				yield return null;
			}
	
			// Then waits as long as the animation component's ActiveStateMask has this bit set.
			while (isPlayingAnimation && (animationComponent.ActiveStateMask & 33554432) != 0)
			{
				yield return null;
			}
			
			// Both FX callbacks must have run before the cast counts as done.
			while (!castFXDone || !chargeFXDone)
			{
				yield return null;
			}

			// Cast done
			while (!done)
			{
				yield return null;
			}
		}
	
		/// <summary>
		/// Yields nothing unless the primary skill is an attack, source and target differ, the
		/// source still has a simulation and the damage calculator returns a helper; the helper
		/// then runs its basic attack on the target with effects suppressed.
		/// </summary>
		private IEnumerator TriggerComboAttackCoroutine(IBattleParticipant source, IBattleParticipant target)
		{
			// Combo attack should be triggered after original skill triggered
			if (this._skill.Type != SkillType.Attack)
			{
				yield break;
			}
	
			if (source == target)
			{
				yield break;
			}
	
			// Because ReRoll action is not a single frame, the Skill might be canceled after original skill is done.
			// In this case, the combo attack will not be performed
			if (source.Simulation == null)
			{
				yield break;
			}
	
			IBattleParticipant comboHelper = source.Simulation.DamageCalculator.GetComboAttackHelper(source.Simulation, source.GetRef(), target.GetRef());
			if (comboHelper == null)
			{
				yield break;
			}
	
			// turn helper robot to the target
			IBodyComponent helperBodyComponent = comboHelper.GetComponent<IBodyComponent>();
			// Turns the helper toward the target, if it has a body component, before its attack
			// starts.
			if (helperBodyComponent != null)
				helperBodyComponent.LookAt(target);
	
			// Trigger Basic Attack
			IEnumerator comboCoroutine = this.TriggerSkillCoroutineInternal(comboHelper, new[] { target }, comboHelper.AttackSkill, true);
			while (comboCoroutine.MoveNext())
			{
				yield return null;
			}
		}
	
		/// <summary>
		/// Called with the primary's first target as source and the original caster as target, so
		/// the roles are reversed here.
		/// </summary>
		private IEnumerator TriggerCounterAttackCoroutine(IBattleParticipant source, IBattleParticipant target)
		{
			// Counter attack should be triggered after original skill triggered
			if (source.IsDead || target.IsDead || !this._skill.IsCounterable || SkillEffectChecker.IsStunned(source))
			{
				yield break;
			}
			
			// Skips the counter when the counterer's effective team ID matches the caster's team
			// ID.
			if (SkillEffectChecker.GetEffectiveTeamID(source) == target.TeamID)
			{
				yield break;
			}
	
			// Check whether counter attack is triggered or not
			if (!this._simulation.DamageCalculator.DetermineCounterAttack(source, target))
			{
				yield break;
			}
	
	
			IRobotSkill counterAttackSkill = source.AttackSkill;
	
			// Check whether original participant is in attack range of skill
			CellCoordinates participantCell = this._simulation.Grid.GetCell(source.GetRef());
			CellCoordinates targetCell = this._simulation.Grid.GetCell(target.GetRef());
			int targetDistance = participantCell.GetDistanceTo(targetCell);
			// Range is compared with grid distance between cells; for example, a counterer 2 cells
			// away with a Range 1 attack does not counter.
			if (targetDistance > counterAttackSkill.Range)
			{
				yield break;
			}
	
			// turn target robot to attacker
			IBodyComponent sourceBodyComponent = source.GetComponent<IBodyComponent>();
			if (sourceBodyComponent != null)
				sourceBodyComponent.LookAt(target);
	
			// Trigger counter attack
			source.Counter();
			IEnumerator counterAttackCoroutine = this.TriggerSkillCoroutineInternal(source, new[] { target }, counterAttackSkill);
	
			// Stops stepping as soon as the counterer dies, even in the middle of the cast.
			while (!source.IsDead && counterAttackCoroutine.MoveNext())
			{
				yield return null;
			}
		}
	
		/// <summary>
		/// Calls the callback at once when the source has no FX component or PlayOneShot throws;
		/// otherwise it is left to the FX's completion callback.
		/// </summary>
		public void PlayFX(IBattleParticipant source, IFXPreset preset, string fxName, float? timeout = null, Action callback = null)
		{
			IFXComponent fxComponent = source.GetComponent<IFXComponent>();

			if (fxComponent == null)
			{
				if (callback != null)
					callback();

				return;
			}
			
			try
			{
				IFX fx = null;
				float timeoutValue = timeout.HasValue? timeout.Value: _defaultFXTimeout;
	
				// The completion callback removes and disposes the FX only if it is still tracked,
				// so an FX already disposed by Reset or cancellation is not disposed twice.
				fx = fxComponent.PlayOneShot(preset, fxName, 0f, timeoutValue, source, () =>
				{
					if (fx != null && this._fxs.Remove(fx))
					{
						fx.Dispose();
					}
				
					fx = null;
					if (callback != null)
						callback();
				});
	
				// Only a returned FX is tracked for pause and disposal.
				if (fx != null)
				{
					this._fxs.Add(fx);
				}
			}
			catch (Exception error)
			{

				if (callback != null)
					callback();
			}
		}
			
		/// <summary>
		/// Fills the ref values only when the skill has an animation name; otherwise it returns
		/// false and leaves them untouched.
		/// </summary>
		private bool GetAnimationParameters(ISkill skill, ref string animationTrigger, ref int? animationVariant, ref string animationReadyEvent, ref float animationTimeout)
		{
			string animation = skill.Animation;
			if (string.IsNullOrEmpty(animation))
				return false;
	
			// Random.Range with int arguments excludes its upper bound, so a random variant is 0,
			// 1 or 2.
			if (skill.UseRandomVariant != null && skill.UseRandomVariant.Value)
				animationVariant = UnityEngine.Random.Range(0, 3);
			else
				animationVariant = skill.AnimationVariant;
	
			animationTrigger = animation;
			// The ready event name is the trigger with Cast in front; for example, Attack gives
			// CastAttack.
			animationReadyEvent = $"Cast{animationTrigger}";
			// Always proposes the max timeout, which the caller then clamps.
			animationTimeout = this._animationMaxTimeout;
	
			return true;
		}
	
		/// <summary>
		/// Dead targets are dropped first; if none are left, or the source has no aim component,
		/// the callback runs and nothing is fired.
		/// </summary>
		private IEnumerator TriggerSkillProjectileCoroutine(IBattleParticipant source, IEnumerable<IBattleParticipant> targets, ISkill skill, IFXPreset fxPreset, bool dodge, bool suppressEffect = false, int? animationVariant = null, Action callback = null)
		{
			IBattleParticipant[] targetArray = targets.Where(t => !t.IsDead).ToArray();
			if (targetArray.Length <= 0)
			{
				if (callback != null)
					callback();
				yield break;
			}
	
			IAimComponent aimComponent = source.GetComponent<IAimComponent>();
			if (aimComponent == null)
			{
				if (callback != null)
					callback();
				yield break;
			}
	
			// Runs once per live target, only when effects are not suppressed and the skill is the
			// primary one; an exception stops the loop for the remaining targets but not the cast.
			if (!suppressEffect && this._preTriggeredAction != null && skill == this._skill)
			{
				try
				{
					for (int i = 0; i < targetArray.Length; i++)
					{
						var target = targetArray[i];
						this._preTriggeredAction(skill, target.GetRef());
					}
				}
				catch (Exception e)
				{
				}
			}
	
			// Leaves one frame between the pre-trigger callbacks and firing.
			yield return null;
		
			// Counts targets whose projectile finished, failed to be created or came back null;
			// for example, with 3 targets and one null projectile it starts at 1 and needs two
			// done callbacks.
			int doneCount = 0;
			for (int i = 0; i < targetArray.Length; i++)
			{
				IBattleParticipant target = targetArray[i];
				Vector3 position;
				Quaternion rotation;
				aimComponent.GetProjectileOrigin(skill, target, out position, out rotation, animationVariant);
	
				try
				{
					IProjectile projectile = null;
					projectile = this._projectileFactory.Create(skill.ProjectileType, skill.ProjectilePrefab, source, position, rotation, target, fxPreset,
						// hit
						(hit) =>
						{
							projectile = null;
	
							// A hit with no target, or a suppressed pass, applies nothing; a
							// dodged cast shows a dodge instead of effects and skips the
							// post-trigger callback.
							if (!suppressEffect && hit.target != null)
							{
								// If dodge, throw the dodge UI for target
								if (dodge)
								{
									this.TriggerDodge(hit.target);
								}
								else
								{
									this.TriggerSkillEffects(source, hit.target, skill, hit);
	
									if (this._postTriggeredAction != null && skill == this._skill)
										this._postTriggeredAction(skill, hit.target.GetRef());
								}
							}
						},
						// done
						() =>
						{
							// Only this done callback, not the hit callback, moves the wait below
							// forward.
							doneCount++;
						});
	
					if (projectile != null)
					{
						this._projectiles.Add(projectile);
					}
					else
					{
						// The factory gives null for a prefab it doesn't hold: counted as done too.
						doneCount++;
					}
				}
				catch (Exception error)
				{
	
					doneCount++;
				}
			}

			while (doneCount < targetArray.Length)
			{
				yield return null;
			}
	
			if (callback != null)
				callback();
		}
	
		/// <summary>
		/// Unlike the projectile path, dead targets are kept and the pre-trigger callback runs even
		/// when effects are suppressed.
		/// </summary>
		private IEnumerator TriggerInstantSkillCoroutine(IBattleParticipant source, IEnumerable<IBattleParticipant> targets, ISkill skill, bool dodge, bool suppressEffect = false, Action callback = null)
		{
			IBattleParticipant[] targetArray = targets.ToArray();
			if (targetArray.Length <= 0)
			{

				if (callback != null)
					callback();
				yield break;
			}
	
			if (this._preTriggeredAction != null && skill == this._skill)
			{
				try
				{
					for (int i = 0; i < targetArray.Length; i++)
					{
						var target = targetArray[i];
						this._preTriggeredAction(skill, target.GetRef());
					}
				}
				catch (Exception e)
				{
				}
			}
	
	
	
			// Leaves one frame between the pre-trigger callbacks and the effects.
			yield return null;
	
			// Trigger the effect
			if (!suppressEffect)
			{
				// A target whose effect setup throws counts as done, so the wait below still
				// ends.
				int doneCount = 0;
	
				for (int i = 0; i < targetArray.Length; i++)
				{
					IBattleParticipant target = targetArray[i];
					try
					{
						// If dodge, throw the dodge UI for target
						if (dodge)
						{
							this.TriggerDodge(target);
							// A dodge completes immediately, with no effect-manager callback to
							// wait for.
							doneCount++;
						}
						else
						{
							// A dead target gets a default HitInfo instead of one built from it.
							HitInfo hitInfo = target.IsDead ? default(HitInfo) : new HitInfo(target);
							// The post-trigger callback and the done count run from the effect
							// manager's completion callback, so the wait below may span several
							// frames.
							this.TriggerSkillEffects(source, target, skill, hitInfo, (t) =>
							{
								if (this._postTriggeredAction != null && skill == this._skill)
									this._postTriggeredAction(skill, t);
	
								doneCount++;
							});
						}
					}
					catch (Exception error)
					{
						doneCount++;
	
					}
				}
				// With suppressed effects this wait is skipped entirely and the callback follows
				// the extra frame.
				while (doneCount < targetArray.Length)
				{
					yield return null;
				}
			}
	
			if (callback != null)
				callback();
		}
	
	
		private void TriggerDodge(IBattleParticipant target)
		{
			target.Dodge();
		}
	
		/// <summary>
		/// Hands the skill's effect archetypes to the target's effect manager; a target without one
		/// calls the callback at once, so callers waiting on it are not held up.
		/// </summary>
		private void TriggerSkillEffects(IBattleParticipant source, IBattleParticipant target, ISkill skill, HitInfo hitInfo, Action<ParticipantRef> callback = null)
		{
			ISkillEffectManager skillEffectManager = target.GetComponent<ISkillEffectManager>();
			if (skillEffectManager == null)
			{
				if (callback != null)
					callback(target.GetRef());
				return;
			}
	
			skillEffectManager.AddRange(source, skill.SkillEffectArchetypes, hitInfo, () =>
			{
				if (callback != null)
					callback(target.GetRef());
			});
		}
	
	
		public override string ToString()
		{
			// For example, with two targets this reads "[3] <source> TriggeringSkill <skill> onto:
			// a, b".
			return $"[{this._instanceNumber}] {this._source} TriggeringSkill {this._skill} onto: {string.Join(", ", this._targets.Select(t => t.ToString()).ToArray())}";
		}
		
	}
}
