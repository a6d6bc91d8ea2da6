/*
 * Holds the per-prefab settings that battle components read: the body's center-of-mass transform,
 * projectile origins and aim limits for melee, ranged and special attacks, and gait speeds.
 * RobotAim checks AimConfig in a fixed order: special attack first, then melee or ranged by attack
 * range, then the defaults, and finally the body root. When the object is selected in the editor,
 * the body and aim points are drawn as gizmos.
 */
using System;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Gathers config data in a prefab.
    /// </summary>
    public class RobotConfig : MonoBehaviour
    {
        public BodyConfig bodyConfig = new BodyConfig();
        public AimConfig aimConfig = new AimConfig();
        public AnimGaitConfig animGaitConfig = new AnimGaitConfig();

        [Serializable]
        public class BodyConfig
        {
            public Transform centerOfMass;

            public void OnDrawGizmos(Transform transform)
            {
                if (centerOfMass != null)
                    Gizmos.DrawSphere(centerOfMass.position, .1f);
            }
        }

        /// <summary>
        /// A degree of freedom caps how far aim turns from the origin's forward toward the target.
        /// RobotAim lerps by dof / angle, so 180 always reaches the target, while 10 with a target
        /// 30 degrees off moves a third of the way. Negative values count as unset and let the next
        /// lookup, or 180, apply.
        /// </summary>
        [Serializable]
        public class AimConfig
        {
            // Degree between body forward and aim direction.
            public float meleeDegreeOfFreedom = 180;
            public Transform meleeProjectileOrigin;

            // Degree between body forward and aim direction.
            public float rangedDegreeOfFreedom = 10;
            public Transform rangedWeaponProjectileOrigin;

            // Degree between body forward and aim direction.
            public float specialAttackDegreeOfFreedom = 180;
            public Transform specialAttackProjectileOrigin;

            // Variants, allowing for a random projectile origin or degree of freedom.
            public Transform[] meleeProjectileOriginVariants;
            /// <summary>
            /// Indexed by the variant number passed to RobotAim. An out-of-range index, a null
            /// transform or a negative angle uses the category's single default instead. When a
            /// special attack falls through to melee or ranged, those lookups ignore the variant.
            /// </summary>
            public float[] meleeDegreeOfFreedomVariants;
            public Transform[] rangedWeaponProjectileOriginVariants;
            public float[] rangedDegreeOfFreedomVariants;
            public Transform[] specialAttackProjectileOriginVariants;
            public float[] specialAttackDegreeOfFreedomVariants;

            public void OnDrawGizmos(Transform transform)
            {
                Gizmos.color = Color.red;
                if (meleeProjectileOrigin != null)
                {
                    Gizmos.DrawWireSphere(meleeProjectileOrigin.position, 0.1f);
                }
                // Variant origins are drawn as cubes and defaults as spheres: red for melee, green
                // for ranged and blue for special attacks.
                foreach (var meleeProjectileOriginVariant in meleeProjectileOriginVariants)
                {
                    if (meleeProjectileOriginVariant == null)
                        continue;
                    Gizmos.DrawWireCube(meleeProjectileOriginVariant.position, Vector3.one * 0.1f);
                }
                
                Gizmos.color = Color.green;
                if (rangedWeaponProjectileOrigin != null)
                {
                    Gizmos.DrawWireSphere(rangedWeaponProjectileOrigin.position, 0.1f);
                }
                foreach (var rangedWeaponProjectileOriginVariant in rangedWeaponProjectileOriginVariants)
                {
                    if (rangedWeaponProjectileOriginVariant == null)
                        continue;
                    Gizmos.DrawWireCube(rangedWeaponProjectileOriginVariant.position, Vector3.one * 0.1f);
                }

                Gizmos.color = Color.blue;
                if (specialAttackProjectileOrigin != null)
                {
                    Gizmos.DrawWireSphere(specialAttackProjectileOrigin.position, 0.1f);
                }
                foreach (var specialAttackProjectileOriginVariant in specialAttackProjectileOriginVariants)
                {
                    if (specialAttackProjectileOriginVariant == null)
                        continue;
                    Gizmos.DrawWireCube(specialAttackProjectileOriginVariant.position, Vector3.one * 0.1f);
                }
            }
        }

        [Serializable]
        public class AnimGaitConfig
        {
            public  float[] gaitSpeeds = new float[] {3.5f, 9.1f};
            public float reverseGaitSpeed = 2.8f;
        }
        
        /// <summary>
        /// The body gizmo is drawn in blue; AimConfig then sets its own colors, replacing the red
        /// set here.
        /// </summary>
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.blue;
            bodyConfig.OnDrawGizmos(transform);
            Gizmos.color = Color.red;
            aimConfig.OnDrawGizmos(transform);
        }
    }
}
