/*
 * Moves and turns a robot each physics step toward one current target point, according to a single
 * movement mode. The public commands (MoveTo, AimAt, BackAway and the two strafes) set the mode
 * and target and report whether the goal is already met; FixedUpdate then advances the Rigidbody,
 * reading speeds from the participant's stats. Dodges and dashes store a target and callback but
 * stay in Stay until JumpStartEvent switches to Jump. Jump ends by returning to Stay and firing
 * the stored callback. Setup must run before any mode that moves or turns, because every speed is
 * read through the participant.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Domain.Stats;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Awake fetches each of these sibling components.
    /// </summary>
    [RequireComponent(typeof(NavMeshAgent))]
    [Inspect]
    [RequireComponent(typeof(AnimGaitHelper))]
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(RobotConfig))]
    public class RobotLocomotion : MonoBehaviour, IBattleParticipantComponent, ILocomotionComponent
    {
        public const string DASH_FX = "_dash";
        private RobotConfig _config;
        private NavMeshAgent navigator;
        private Rigidbody body;
        private Animator anim;
        private AnimGaitHelper gaitHelper;
        private BattleParticipant _participant;
        private IFXComponent _fxComponent;
        private Vector3 _moveTarget;
        /// <summary>
        /// Exposes the area mask that Awake copies from the robot's nav config.
        /// </summary>
        public int NavMeshMask => navigator.areaMask;

        /// <summary>
        /// IsMoving counts every mode except Stay and AimAt as moving.
        /// </summary>
        private enum MovementMode
        {
            Stay,
            AimAt,
            MoveTo,
            BackAway,
            StrafeRight,
            StrafeLeft,
            Jump,
        }

        [Inspect]
        private MovementMode movementMode;
        [Inspect]
        private float stopDistance;
        /// <summary>
        /// Seconds left before another strafe is accepted; Tick lowers it and each accepted strafe
        /// resets it to 1 / SideRate, so a SideRate of 2 gives 0.5 s.
        /// </summary>
        [Inspect]
        private float strafeCooldown;

        [Inspect]
        bool turnComplete;

        /// <summary>
        /// When false, FixedUpdate does nothing at all, so even velocities are left unzeroed.
        /// </summary>
        [Inspect]
        bool movementControl = true;
        private Action jumpCallback;
        /// <summary>
        /// Zero means unset: JumpStartEvent sets it, JumpInternal falls back to a stat-based value
        /// if it is still zero, and arrival resets it to zero.
        /// </summary>
        private float jumpSpeed;
        private ISpeedStats SpeedStats => _participant?.stats.Speed;
        private IRobotStats RobotStats => _participant != null ? _participant.stats : null;

        /// <summary>
        /// Copies the nav config onto the agent before Start disables the agent's own movement.
        /// </summary>
        public void Awake()
        {
            _config = GetComponent<RobotConfig>();
            anim = GetComponent<Animator>();
            body = GetComponent<Rigidbody>();
            navigator = GetComponent<NavMeshAgent>();

            navigator.radius = _config.navConfig.radius;
            navigator.height = _config.navConfig.height;
            navigator.baseOffset = _config.navConfig.baseOffset;
            navigator.areaMask = _config.navConfig.AreaMask;

            gaitHelper = GetComponent<AnimGaitHelper>();
        }

        private void Start()
        {
            // The agent never moves the transform; Update instead feeds the transform's position
            // back into the agent.
            navigator.updatePosition = false;
            navigator.updateRotation = false;
            // Starts the target on the robot itself, so the gizmo and any distance check begin at
            // zero.
            moveTarget = transform.position + Vector3.zero;
        }

        private Vector3 moveTarget
        {
            get => _moveTarget;
            // Replaces y with the robot's current height, so distance checks and LookRotation work
            // only in the horizontal plane.
            set
            {
                _moveTarget.x = value.x;
                _moveTarget.y = transform.position.y;
                _moveTarget.z = value.z;
            }
        }

        public bool IsMoving() => movementMode == MovementMode.BackAway ||
                                  movementMode == MovementMode.Jump ||
                                  movementMode == MovementMode.MoveTo ||
                                  movementMode == MovementMode.StrafeLeft ||
                                  movementMode == MovementMode.StrafeRight;

        public void Setup(BattleParticipant participant)
        {
            _participant = participant;

            _fxComponent = _participant.GetComponent<IFXComponent>();
        }

        public void Teardown()
        {
            _fxComponent = null;

            _participant = null;
        }

        /// <summary>
        /// Only sets the mode and target; FixedUpdate does the turning, and the return value says
        /// whether the heading is already within tolerance degrees.
        /// </summary>
        public bool AimAt(Vector3 target, float tolerance = 1f)
        {
            movementMode = MovementMode.AimAt;
            moveTarget = target;
            Vector3 toTarget = moveTarget - transform.position;
            float targetAngle = SignedAngle(Vector3.forward, toTarget);
            float currentAngle = SignedAngle(Vector3.forward, transform.forward);
            float deltaAngle = Mathf.DeltaAngle(currentAngle, targetAngle);
            return Mathf.Abs(deltaAngle) < tolerance;
        }

        /// <summary>
        /// Compares squared distance minus squared stop distance with tolerance: a target 3 units
        /// away with distance 2 gives 9 − 4 = 5, so it returns false.
        /// </summary>
        public bool MoveTo(Vector3 target, float distance = 0f, float tolerance = 0.01f)
        {
            movementMode = MovementMode.MoveTo;
            moveTarget = target;
            stopDistance = distance;
            return (moveTarget - transform.position).sqrMagnitude - distance * distance <= tolerance;
        }

        public bool BackAway(Vector3 target, float distance)
        {
            movementMode = MovementMode.BackAway;
            moveTarget = target;
            stopDistance = distance;
            // Returns true once the robot is at least distance away from the target.
            return (moveTarget - transform.position).sqrMagnitude >= distance * distance;
        }

        /// <summary>
        /// Accepted only after the cooldown has run out; otherwise the call changes nothing and
        /// returns false.
        /// </summary>
        public bool StrafeLeft(Vector3 target)
        {
            if (strafeCooldown <= 0)
            {
                moveTarget = target;
                movementMode = MovementMode.StrafeLeft;
                strafeCooldown = 1 / SpeedStats.SideRate;
                return true;
            }

            return false;
        }

        public bool StrafeRight(Vector3 target)
        {
            if (strafeCooldown <= 0)
            {
                moveTarget = target;
                movementMode = MovementMode.StrafeRight;
                strafeCooldown = 1 / SpeedStats.SideRate;
                return true;
            }

            return false;
        }

        public void Stop()
        {
            SetAnimState(0);
            movementMode = MovementMode.Stay;
        }

        private float SignedAngle(Vector3 from, Vector3 to)
        {
            // The sign comes from the cross product's up component, so turning from forward to
            // right gives +90 and turning to the left gives −90.
            return Mathf.Sign(Vector3.Dot(Vector3.Cross(from, to), Vector3.up)) * Vector3.Angle(from, to);
        }

        private bool MoveInternal()
        {
            // Uses the same 0.01 squared threshold as MoveTo's default tolerance. The robot walks
            // only once AimInternal reports the turn as complete, so it first turns in place.
            if ((moveTarget - transform.position).sqrMagnitude - stopDistance * stopDistance > 0.01f)
            {
                if (AimInternal())
                {
                    // The stat is divided by 100 to give units per second: a Forward of 250 moves
                    // 2.5 units/s, and MoveTowards never overshoots the target.
                    float units = SpeedStats.Forward / 100.0f;
                    Vector3 toTarget = Vector3.MoveTowards(transform.position, moveTarget,
                        units * Time.fixedDeltaTime);

                    SetAnimState(units);
                    body.MovePosition(toTarget);
                }
                else
                {
                    SetAnimState(0);
                }

                return false;
            }
            else
            {
                SetAnimState(0);
                return true;
            }
        }

        private bool AimInternal()
        {
            Vector3 toTarget = moveTarget - transform.position;
            // A zero vector has no direction for LookRotation, so the turn counts as complete
            // immediately.
            if (Mathf.Approximately(toTarget.sqrMagnitude, 0))
            {
                anim.SetFloat("Turning", 0f);
                return true;
            }

            float targetAngle = SignedAngle(Vector3.forward, toTarget);
            float currentAngle = SignedAngle(Vector3.forward, transform.forward);
            float deltaAngle = Mathf.DeltaAngle(currentAngle, targetAngle);

            // Turning indicator of −1, 0 or 1, with a 1° dead zone so the animation does not
            // flicker when nearly aligned.
            int turn = Mathf.Abs(deltaAngle) < 1f ? 0 : (int)Mathf.Sign(deltaAngle);
            anim.SetFloat("Turning", turn);

            Quaternion targetRot = Quaternion.LookRotation(toTarget);
            // Turn is used as degrees per second.
            Quaternion nextRot = Quaternion.RotateTowards(transform.rotation, targetRot,
                SpeedStats.Turn * Time.fixedDeltaTime);

            // Also counts as complete when the step left the rotation unchanged, for example when
            // the Turn stat is zero.
            turnComplete = targetRot == nextRot || nextRot == transform.rotation;
            body.MoveRotation(nextRot);
            return turnComplete;
        }

        private bool BackAwayInternal()
        {
            Vector3 difference = moveTarget - transform.position;
            // While closer than stopDistance, the robot faces the target and steps backwards along
            // the line away from it, using the Back stat and the reversing animation.
            if (difference.sqrMagnitude < stopDistance * stopDistance)
            {
                if (AimInternal())
                {
                    float units = SpeedStats.Back / 100.0f;
                    Vector3 toTarget = Vector3.MoveTowards(transform.position,
                        transform.position - difference.normalized * stopDistance, units * Time.fixedDeltaTime);
                    body.MovePosition(toTarget);
                    SetAnimState(units, true);
                }
                else
                {
                    SetAnimState(0);
                }

                return false;
            }

            // Once far enough away, the robot keeps turning to face the target but stands still.
            AimInternal();
            SetAnimState(0);
            return true;
        }

        private bool StrafeInternal(int direction)
        {
            // A strafe is one instant sideways hop of Side / 100 units; the mode then drops to
            // AimAt, so the robot keeps facing the target afterwards. A direction of −1 hops left.
            Vector3 strafeTo = transform.position + transform.right * direction * SpeedStats.Side / 100.0f;
            body.MovePosition(strafeTo);
            AimInternal();
            movementMode = MovementMode.AimAt;

            return true;
        }

        private bool JumpInternal()
        {
            if ((moveTarget - transform.position).sqrMagnitude > .01f)
            {
                // Fallback speed for jumps that JumpStartEvent did not time, such as knockbacks.
                if (jumpSpeed == 0)
                {
                    jumpSpeed = RobotStats.DodgeSpeedMod * SpeedStats.Side / 100f;
                }

                // End result is never greater than the target.
                Vector3 jumpTo = Vector3.MoveTowards(transform.position, moveTarget, jumpSpeed * Time.fixedDeltaTime);
                body.MovePosition(jumpTo);
                return false;
            }

            // On arrival, the speed is reset and the callback is cleared after it runs, so each
            // stored callback fires at most once.
            jumpSpeed = 0;
            SetAnimState(0);
            movementMode = MovementMode.Stay;
            if (jumpCallback != null)
            {
                jumpCallback();
                jumpCallback = null;
            }

            return true;
        }

        private void SetAnimState(float moveSpeed, bool reversing = false)
        {
            if (gaitHelper != null)
            {
                gaitHelper.SetAnimState(moveSpeed, reversing);
            }
            else
            {
                // Without a gait helper, MoveDirection is −1 when reversing, 1 when moving forward
                // and 0 when the speed is zero.
                var newDir = reversing ? -1 : 1;
                newDir = moveSpeed == 0 ? 0 : newDir;
                anim.SetInteger("MoveDirection", newDir);
                anim.SetFloat("SpeedCoefficient", 1f);
            }

        }

        /// <summary>
        /// Unlike the side dodges, a dash fires no animation trigger but plays the dash effect on
        /// the participant.
        /// </summary>
        public void StartDash(Vector3 target, Action callback = null)
        {
            StartDodge(target, null, callback);
            if (_fxComponent != null)
            {
                _fxComponent.PlayOneShot(DASH_FX, _participant);
            }
        }

        public void StartDodgeLeft(Vector3 target = default(Vector3), Action callback = null)
        {
            // A zero vector means "compute it", so a target exactly at the world origin is
            // replaced by the default dodge spot.
            if (target == default(Vector3))
            {
                target = GetDodgeLocation(left: true);
            }

            StartDodge(target, "DodgeLeft", callback);
        }

        public void StartDodgeRight(Vector3 target = default(Vector3), Action callback = null)
        {
            if (target == default(Vector3))
            {
                target = GetDodgeLocation(left: false);
            }

            StartDodge(target, "DodgeRight", callback);
        }

        public Vector3 GetDodgeLocation(bool left)
        {
            if (left)
            {
                // Dodges along the robot's local right axis by DodgeDistance, negated for the left
                // side.
                return transform.position + transform.right * RobotStats.DodgeDistance * -1f;
            }

            return transform.position + transform.right * RobotStats.DodgeDistance;
        }

        /// <summary>
        /// Puts the mode into Stay, which halts any current move; motion toward the stored target
        /// begins only when JumpStartEvent switches to Jump.
        /// </summary>
        public void StartDodge(Vector3 target, string animState, Action callback = null)
        {
            if (!string.IsNullOrEmpty(animState))
            {
                anim.SetTrigger(animState);
            }

            moveTarget = target;
            movementMode = MovementMode.Stay;
            jumpCallback = callback;
        }

        public void JumpStartEvent(float timeToFinish)
        {
            // The speed is chosen so the jump covers the remaining distance in timeToFinish
            // seconds: 3 units over 0.5 s gives 6 units/s.
            movementMode = MovementMode.Jump;
            var toTarget = moveTarget - transform.position;
            jumpSpeed = toTarget.magnitude / timeToFinish;
        }

        /// <summary>
        /// The callback runs at once rather than on arrival, and the stored dodge callback is left
        /// untouched.
        /// </summary>
        public void StartKnockback(Vector3 direction, float distance, Action callback = null)
        {
            anim.SetTrigger("KnockBack");
            moveTarget = transform.position + direction * distance;
            movementMode = MovementMode.Jump;

            callback?.Invoke();
        }

        public void StopKnockback()
        {
            movementMode = MovementMode.Stay;
        }

        public void FixedUpdate()
        {
            if (movementControl)
            {
                // Zeroing the velocities every step stops physics forces from carrying the robot,
                // so motion comes only from MovePosition and MoveRotation.
                body.velocity = Vector3.zero;
                body.angularVelocity = Vector3.zero;

                switch (movementMode)
                {
                    case MovementMode.Stay:
                        break;
                    case MovementMode.AimAt:
                        AimInternal();
                        break;
                    case MovementMode.MoveTo:
                        MoveInternal();
                        break;
                    case MovementMode.BackAway:
                        BackAwayInternal();
                        break;
                    case MovementMode.StrafeLeft:
                        StrafeInternal(-1);
                        break;
                    case MovementMode.StrafeRight:
                        StrafeInternal(1);
                        break;
                    case MovementMode.Jump:
                        JumpInternal();
                        break;
                }
            }
        }

        private void Update()
        {
            // Keeps the agent's simulated position on the transform, since the agent's own
            // position updates are turned off.
            navigator.nextPosition = transform.position;
        }

        public void StartExecution()
        {
        }

        public void Tick(float deltaTime)
        {
            // The value keeps falling below zero, which any check of <= 0 still treats as ready.
            strafeCooldown -= deltaTime;
        }

        public void StopExecution()
        {
            Stop();
        }

        private void OnDrawGizmos()
        {
            // Editor aid that draws a line from the robot to its current target.
            Gizmos.DrawLine(transform.position, moveTarget);
            Gizmos.DrawWireSphere(moveTarget, 0.1f);
        }
    }
}
