using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.DiagnosticModule;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Wrapper class which gathers RobotConfig and converts its fields into initialized 3D objects.
    /// </summary>
    [Inspect]
    [RequireComponent(typeof(RobotConfig))]
    public class RobotAim : MonoBattleParticipantComponentBase, IAimComponent
    {
        private RobotConfig _config;
        private IBattleParticipant _participant;
        private IBodyComponent _body;

        #region Setup/Teardown
        private void Awake()
        {
            _config = GetComponent<RobotConfig>();
        }

        public override void Setup(IBattleParticipant participant)
        {
            _participant = participant;
        }

        public override void Teardown()
        {
            _participant = null;
        }
        #endregion

        #region Execution
        public override void OnStartExecution()
        {
            _body = _participant.GetComponent<IBodyComponent>();
        }

        public override void OnStopExecution()
        {
            _body = null;
        }
        #endregion

        #region IAimComponent
        /// <summary>
        /// Finds origin where projectiles are launched in the world,
        /// accounting for the origin of the projectile, the target to aim at, and the degree of freedom.
        /// </summary>
        /// <param name="skill">
        /// Needed to validate special attack projectile origins so that they revert back to their default origins when they are invalid.
        /// </param>
        /// <param name="target">
        /// Aim at the center of mass of this participant. The degree of freedom is the max degree between forward and the center of mass.
        /// The angle 0 is the robot's default aim.
        /// </param>
        /// <param name="position">Position of the projectile origin transform.</param>
        /// <param name="rotation">Oriented toward the upper region of the unit sphere, as defined by the degree of freedom.</param>
        public void GetProjectileOrigin(ISkill skill, IBattleParticipant target, out Vector3 position, out Quaternion rotation, int? variant = null)
        {
            // The returned transform supplies the default aim; if the target has no body, the shot
            // leaves along the origin's own forward.
            var origin = GetProjectileOrigin(skill, variant);
            var aim = origin.forward;
            position = origin.position;
            rotation = origin.rotation;

            var targetBody = target.GetComponent<IBodyComponent>();
            if (targetBody == null) {
                return;
            }

            // Both vectors are unit length, so Lerp by dof/angle moves the aim toward the target
            // by roughly dof degrees. Example: angle 30, dof 10 gives t = 1/3; angle 5, dof 10
            // gives t = 2, which extrapolates past the target.
            var toTarget = Vector3.Normalize(targetBody.CenterOfMass - position);
            var angle = Vector3.Angle(aim, toTarget);
            var dof = GetDegreeOfFreedom(skill, variant);
            // The result is relative to world forward, not to the origin's rotation, so any roll
            // on the origin transform is lost.
            rotation = Quaternion.FromToRotation(Vector3.forward, Vector3.Lerp(aim, toTarget, dof / angle));
        }

        /// <summary>
        /// Special attacks (normal or super skill) are checked first. Then AttackRange &lt;= 1
        /// counts as melee and anything larger as ranged. The variant index is dropped for the
        /// melee and ranged lookups when a special attack fell through, so a special-attack variant
        /// never indexes the other arrays.
        /// </summary>
        private float GetDegreeOfFreedom(ISkill skill, int? variant = null)
        {
            // 180 is used when every configured value is negative, which means "unset".
            float dof = 180;

            var usingSpecialAttack = skill == _participant.NormalSkill || skill == _participant.SuperSkill;
            if (usingSpecialAttack && GetDegreeOfFreedomVariant(_config.aimConfig.specialAttackDegreeOfFreedom, variant, _config.aimConfig.specialAttackDegreeOfFreedomVariants, ref dof))
            {
                return dof;
            }

            if (_participant.Stats.AttackRange <= 1 && GetDegreeOfFreedomVariant(
                                                    _config.aimConfig.meleeDegreeOfFreedom,
                                                    usingSpecialAttack ? (int?) null : variant,
                                                    _config.aimConfig.meleeDegreeOfFreedomVariants, ref dof))
            {
                return dof;
            }

            if (_participant.Stats.AttackRange > 1 && GetDegreeOfFreedomVariant(
                                                   _config.aimConfig.rangedDegreeOfFreedom,
                                                   usingSpecialAttack ? (int?) null : variant,
                                                   _config.aimConfig.rangedDegreeOfFreedomVariants, ref dof))
            {
                return dof;
            }

            return dof;
        }

        /// <summary>
        /// An out-of-range, missing or negative variant falls back to the default. A negative
        /// default reports false so the next category is tried.
        /// </summary>
        private static bool GetDegreeOfFreedomVariant(float defaultValue, int? variant, float[] variants, ref float degreeOfFreedom)
        {
            if (variants == null || variant == null || variant < 0 || variant >= variants.Length || variants[variant.Value] < 0)
            {
                if (defaultValue < 0)
                    return false;

                degreeOfFreedom = defaultValue;
                return true;
            }

            degreeOfFreedom = variants[variant.Value];
            return true;
        }

        /// <summary>
        /// Mirrors GetDegreeOfFreedom: special attack, then melee or ranged by AttackRange, and
        /// finally the body root if no origin is configured.
        /// </summary>
        private Transform GetProjectileOrigin(ISkill skill, int? variant = null)
        {
            // _body is only assigned in OnStartExecution, so this must not be called before
            // execution starts.
            if (!_body.IsValid)
            {
                // This would indicate a serious setup problem.
                throw new System.InvalidOperationException();
            }

            var origin = _body.Root;
            var usingSpecialAttack = skill == _participant.NormalSkill || skill == _participant.SuperSkill;
            if (usingSpecialAttack && GetOriginVariant(_config.aimConfig.specialAttackProjectileOrigin, variant, _config.aimConfig.specialAttackProjectileOriginVariants, ref origin))
                return origin;

            if (_participant.Stats.AttackRange <= 1 && GetOriginVariant(_config.aimConfig.meleeProjectileOrigin,
                                                                        usingSpecialAttack ? (int?) null : variant,
                                                                        _config.aimConfig.meleeProjectileOriginVariants, ref origin))
                return origin;

            if (_participant.Stats.AttackRange > 1 && GetOriginVariant(_config.aimConfig.rangedWeaponProjectileOrigin,
                                                                       usingSpecialAttack ? (int?) null : variant,
                                                                       _config.aimConfig.rangedWeaponProjectileOriginVariants, ref origin))
                return origin; 

            return origin;
        }
        
        /// <summary>
        /// A null variant slot falls back to the default. A null default reports false and leaves
        /// origin unchanged.
        /// </summary>
        private static bool GetOriginVariant(Transform defaultValue, int? variant, Transform[] variants, ref Transform origin)
        {
            if (variants == null || variant == null || variant < 0 || variant >= variants.Length || variants[variant.Value] == null)
            {
                if (defaultValue == null)
                    return false;

                origin = defaultValue;
                return true;
            }

            origin = variants[variant.Value];
            return true;
        }
        #endregion
    }
}
