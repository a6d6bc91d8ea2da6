/*
 * Plays a debris burst. Awake records each listed rigidbody's local pose and hides it,
 * SetupPrimitive restores those poses and shows the bodies, PlayPrimitive pushes them with one
 * explosion and starts a lifetime countdown, and StopPrimitive hides them again. IsRunning is true
 * while the countdown, which Update lowers each frame unless paused, is above zero. Pausing stores
 * and freezes velocities, and unpausing reapplies them.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle

{
    /// <summary>
    /// Simple VFX/SFX as rigidbody explosion.
    /// </summary>
    [Inspect]
    public class RigidBodyVFX : VFXBase
    {
        /* Public variables */
        public Rigidbody[] RBList;

        [Tooltip("The force of the explosion (which may be modified by distance)")] public float explosionForce = 5000;

        [Tooltip("The centre of the sphere within which the explosion has its effect.")]
        public Vector3 explosionPosition;

        [Tooltip("The radius of the sphere within which the explosion has its effect.")]
        public float explosionRadius = 15;

        [Tooltip("Adjustment to the apparent position of the explosion to make it seem to lift objects.")]
        public float upwardsModifier = 1.5f;

        [Tooltip("The method used to apply the force to its targets.")] public ForceMode mode;

        /// <summary>
        /// Seconds that IsRunning stays true after PlayPrimitive; the countdown does not advance
        /// while paused.
        /// </summary>
        [Tooltip("How long to live in the world before being removed(detroyed).")]
        public float destructibleLife = 3f;

        /* Private variables */
        private float _timer;

        /* Initial Rigid body Position, Rotation */
        private Vector3[] RBpos;
        private Quaternion[] RBRot;

        /* Hold onto the velocity that is there when we enter PS_Paused, and apply it when we leave PS_Paused */
        private bool _isPaused;
        private Vector3[] _pauseVelocities;
        private Vector3[] _pauseAngularVelocities;

        #region Properties

        [Inspect] protected override bool IsRunning
        {
            get { return _timer > 0.0f; }
        }

        #endregion

        #region Unity

        /// <summary>
        /// RBList must be assigned before Awake, because every cached array is sized from its
        /// length and indexed in step with it.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RBpos = new Vector3[RBList.Length];
            RBRot = new Quaternion[RBList.Length];

            _pauseVelocities = new Vector3[RBList.Length];
            _pauseAngularVelocities = new Vector3[RBList.Length];

            //Caching the Rigidbody pos and Rigidbody Rot
            for (int i = 0; i < RBList.Length; i++)
            {
                RBpos[i] = RBList[i].transform.localPosition;
                RBRot[i] = RBList[i].transform.localRotation;
                RBList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Counts down only while running and not paused, so _timer stops at zero or just below it.
        /// </summary>
        void Update()
        {
            if (!IsRunning || _isPaused) return;
            _timer -= Time.deltaTime;
        }

        #endregion

        #region Primitives
        protected override void SetupPrimitive()
        {
            //Reset Rigidbody Position and Rotation when Spawning from the VFX pool.
            for (int i = 0; i < RBList.Length; i++)
            {
                RBList[i].gameObject.SetActive(true);
                RBList[i].transform.localPosition = RBpos[i];
                RBList[i].transform.localRotation = RBRot[i];
            }
        }

        protected override void PlayPrimitive()
        {
            _timer = destructibleLife;

            // explosionPosition is an offset added along world axes, so the object's rotation does
            // not turn it. For example, an object at (0,1,0) with offset (0,-1,0) explodes at the
            // origin.
            Vector3 explosionPos = transform.position + explosionPosition;

            foreach (var rb in RBList)
            {
                // Every body gets the same explosion, and bodies outside explosionRadius receive
                // no push.
                rb.AddExplosionForce(explosionForce, explosionPos, explosionRadius, upwardsModifier);
            }
        }

        protected override void PausePrimitive()
        {
            for (int i = 0; i < RBList.Length; i++)
            {
                _pauseVelocities[i] = RBList[i].velocity;
                _pauseAngularVelocities[i] = RBList[i].angularVelocity;
                // Making the bodies kinematic halts physics on them while paused; the velocities
                // saved just before are what unpausing uses.
                RBList[i].isKinematic = true;
            }

            _isPaused = true;
        }

        protected override void UnPausePrimitive()
        {
            for (int i = 0; i < RBList.Length; i++)
            {
                RBList[i].isKinematic = false;
                // VelocityChange applies the saved linear and angular velocity as an instant
                // change that ignores mass.
                RBList[i].AddForce(_pauseVelocities[i], ForceMode.VelocityChange);
                RBList[i].AddTorque(_pauseAngularVelocities[i], ForceMode.VelocityChange);
            }

            _isPaused = false;
        }

        protected override void StopPrimitive()
        {
            foreach (var rb in RBList)
            {
                rb.gameObject.SetActive(false);
            }
        }

        #endregion
    }
}
