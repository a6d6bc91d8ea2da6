/*
 * A Unity projectile that flies from a start point toward its target's body and ends its flight
 * through Hit. Setup must run first: it records the target, end point and callbacks, resets the
 * counters, lets the subclass initialise through SetupPrimitive, and starts the muzzle and trail
 * effects from the preset. FixedUpdate lets the subclass move the transform each physics step
 * until the straight-line distance from the start reaches the start-to-end distance or the
 * lifetime passes MAX_LIFETIME. A trigger contact with the target's body can end the flight
 * earlier. Hit plays the impact effect and reports a HitInfo, then Destroy winds down the trail
 * and invokes the destroy callback.
 */
using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle {
public abstract class ProjectileBase : MonoBehaviour, ITrackable, IProjectile {
	/// <summary>
	/// Keys passed to the FX preset's GetFX to look up the muzzle, impact and trail effects.
	/// </summary>
	public const string MUZZLE_FX          = "_muzzle";
	public const string IMPACT_FX          = "_impact";
	public const string TRAIL_FX           = "_trail";
	/// <summary>
	/// Seconds of unpaused fixed-step time after which the flight ends at the end point, wherever
	/// the projectile is.
	/// </summary>
	protected const float MAX_LIFETIME     = 5.0f;
	protected IBattleParticipant Target;
	protected IBodyComponent TargetBody;
	private Action<HitInfo> _hitAction;
	private Action _destroyAction;
	protected Vector3 _startPoint;
	protected Vector3 _endPoint;
	protected float _lifeTime;
	protected float _currentLinearDistance;
	protected float _totalLinearDistance;
	/// <summary>
	/// Gates only FixedUpdate; OnTriggerEnter does not check it.
	/// </summary>
	private bool _paused;
	private global::BridaFen.Robocon.Domain.Battle.FX.IFX _trailFX;
	private global::BridaFen.Robocon.Domain.Battle.FX.IFX _muzzleFX;
	private global::BridaFen.Robocon.Domain.Battle.FX.IFX _impactFX;

	[SerializeField]
	private float _trailStopDelay = 0.15f;
	[SerializeField]
	private Transform _centerOfMass;

	protected ProjectileBase()                        { }
	protected abstract float Speed { get; }

	protected global::BridaFen.Robocon.Domain.Battle.FX.IFXFactory FXFactory { get; private set; }
	protected global::BridaFen.Robocon.Domain.Battle.FX.IFXPreset FXPreset   { get; private set; }
	protected IBattleParticipant                              Source    { get; private set; }
	public bool IsValid => transform != null;
	public Vector3 CenterOfMass => (_centerOfMass == null ? transform : _centerOfMass).position;
	public Vector3 Origin => transform.position;
	public Quaternion Rotation => transform.rotation;
	public void Setup(global::BridaFen.Robocon.Domain.Battle.FX.IFXFactory fxFactory, global::BridaFen.Robocon.Domain.Battle.FX.IFXPreset fxPreset, IBattleParticipant source, IBattleParticipant target, Vector3 startPoint, Action<HitInfo> hitAction = null, Action destroyAction = null) {
		FXFactory         = fxFactory;
		FXPreset          = fxPreset;
		Source            = source;
		Target            = target;
		// The end point is read once from the target's body, so later movement of the target does
		// not change _endPoint.
		TargetBody        = Target.GetComponent<IBodyComponent>();
		_startPoint       = startPoint;
		_endPoint         = TargetBody.CenterOfMass;
		_hitAction        = hitAction;
		_destroyAction    = destroyAction;
		_lifeTime         = 0.0f;
		_paused           = false;
		_currentLinearDistance = 0.0f;
		// For example, a start of (0,0,0) and an end of (0,0,10) give 10.
		_totalLinearDistance   = Vector3.Distance(_startPoint, _endPoint);
		SetupPrimitive();

		global::BridaFen.Robocon.Domain.Battle.FX.IFXAsset fxMuzzle = FXPreset?.GetFX(MUZZLE_FX);
		if (fxMuzzle != null) {
			// The muzzle effect disposes itself and clears the field when playback completes, so
			// Pause and UnPause then skip it.
			_muzzleFX = FXFactory.Create(fxMuzzle, this, this.transform.position, Quaternion.LookRotation(this.transform.forward));
			if (_muzzleFX != null) {
				_muzzleFX.Play(() => {
					if (_muzzleFX != null) {
						_muzzleFX.Dispose();
						_muzzleFX = null;
					}
				});
			}
		}

		global::BridaFen.Robocon.Domain.Battle.FX.IFXAsset fxTrail = FXPreset?.GetFX(TRAIL_FX);
		if (fxTrail != null) {
			// The trail plays until Destroy stops it.
			_trailFX = FXFactory.Create(fxTrail, this, this.transform.position, this.transform.rotation, this);
			if (_trailFX != null) {
				_trailFX.Play();
			}
		}
	}
	protected virtual void SetupPrimitive() { }

	public void Pause() {
		if (_muzzleFX != null) { _muzzleFX.Pause(); }

		if (_trailFX != null) { _trailFX.Pause(); }

		if (_impactFX != null) { _impactFX.Pause(); }

		_paused = true;
	}

	public void UnPause() {
		if (_muzzleFX != null) { _muzzleFX.UnPause(); }

		if (_trailFX != null) { _trailFX.UnPause(); }

		if (_impactFX != null) { _impactFX.UnPause(); }

		_paused = false;
	}

	private void FixedUpdate() {
		// Return if paused, keeps projectile from continuing to fly after projectile has hit the target due to lack of trigger collider settings from side effects in Unity.
		if (_paused) {
			return;
		}

		// This is the straight-line distance from the start, so overshooting the end point also
		// ends the flight, and the hit is reported at _endPoint rather than at the current
		// position.
		_currentLinearDistance = Vector3.Distance(_startPoint, transform.position);
		if (_currentLinearDistance >= _totalLinearDistance) {
			Hit(Target, _endPoint, (_endPoint - _startPoint).normalized);
			return;
		}

		// Lifetime only accumulates on unpaused steps that have not yet reached the end point.
		var deltaTime = Time.fixedDeltaTime;
		_lifeTime += deltaTime;
		if (_lifeTime > MAX_LIFETIME) {
			Hit(Target, _endPoint, (_endPoint - _startPoint).normalized);
			return;
		}

		// The base version does nothing, so without an override the flight ends only by lifetime,
		// about 250 steps at a 0.02 s fixed step.
		UpdateTransform(deltaTime);
	}

	protected virtual void UpdateTransform(float deltaTime) { }

	public void OnTriggerEnter(Collider collider) {
		// regular physics collision path
		IBodyComponent body;
		// With a rigidbody, the body is looked up on the rigidbody's object and then its children;
		// without one, on the collider's object and then its parents.
		if (collider.attachedRigidbody != null) {
			body = ((collider.attachedRigidbody.gameObject.GetComponent(typeof(IBodyComponent)) as IBodyComponent)
			     ?? (collider.attachedRigidbody.gameObject.GetComponentInChildren(typeof(IBodyComponent)) as
				        IBodyComponent));
		}
		// immutable physics collision path
		else { body = collider.gameObject.GetComponent<IBodyComponent>() ?? collider.gameObject.GetComponentInParent<IBodyComponent>(); }

		if (body == null) {
			return;
		}

		// Bodies other than the intended target, and a dead target, are ignored, so the projectile
		// keeps flying through them.
		if (body.Participant != Target || body.Participant.IsDead) {
			return;
		}

		// The normal points back against the direction of travel and orients the impact effect.
		Hit(body.Participant, transform.position, -transform.forward);
	}

	/// <summary>
	/// The impact effect starts before the hit callback, and Destroy runs last, whichever path
	/// ended the flight.
	/// </summary>
	protected void Hit(IBattleParticipant target, Vector3 position, Vector3 normal) {
		global::BridaFen.Robocon.Domain.Battle.FX.IFXAsset fxImpact = FXPreset?.GetFX(IMPACT_FX);
		if (fxImpact != null) {
			_impactFX = FXFactory.Create(fxImpact, this, position, Quaternion.LookRotation(normal));
			if (_impactFX != null) {
				_impactFX.Play(() => {
					if (_impactFX != null) {
						_impactFX.Dispose();
						_impactFX = null;
					}
				});
			}
		}

		if (_hitAction != null) { _hitAction(new HitInfo(target, position, normal)); }

		Destroy();
	}

	/// <summary>
	/// Only the trail and the destroy callback are handled here; removing the GameObject is left to
	/// that callback.
	/// </summary>
	protected void Destroy() {
		if (_trailFX != null) {
			_trailFX.Stop(_trailStopDelay, () => {
				if (_trailFX != null) {
					_trailFX.Dispose();
					_trailFX = null;
				}
			});
		}

		if (_destroyAction != null) { _destroyAction(); }
	}
}
}
