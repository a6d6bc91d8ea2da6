/*
 * Base for camera strategies. The constructor captures the rig transform and its starting pose.
 * The class holds the configuration and focus that BattleCamera pushes in, and exposes each
 * configuration value through a lowercase pass-through property. Subclasses supply Setup, Tick and
 * Teardown.
 */
namespace BridaFen.Robocon.Presentation.Battle
{
    using System;
    using Domain.Battle;
    using Robocon.Domain.Battle.ATB;
    using Robocon.Presentation.Common;
    using UnityEngine;
    using DiagnosticModule;
    using Logger = Common.Logger;

    public abstract class BattleCameraStrategyBase : IBattleCameraStrategy
    {
        protected readonly Transform _rig;
        BattleCameraConfiguration _config;

        protected readonly Vector3 _defaultPosition;
        protected readonly Quaternion _defaultRotation;

        public abstract void Setup(Robocon.Domain.Battle.Battle battle);
        public abstract void Tick(float deltaTime);
        public abstract void Teardown();

        protected BattleCameraStrategyBase(Transform rig)
        {
            if (rig == null)
            {
                throw new ArgumentNullException("rig");
            }

            // The default pose is the rig's pose at the moment BattleCamera built the strategy
            // during its model checks.
            _rig = rig;
            _defaultPosition = _rig.position;
            _defaultRotation = _rig.rotation;
        }

        /// <summary>
        /// Virtual, so a subclass can override it to react when BattleCamera swaps between the
        /// overview and focus configs.
        /// </summary>
        public virtual BattleCameraConfiguration Config
        {
            get { return _config; }
            set { _config = value; }
        }

        public IBattleParticipant Focus { get; set; }

        /// <summary>
        /// These read _config on every access, so a config swap takes effect on the next read, and
        /// none of them can be used before Config is assigned.
        /// </summary>
        protected float step { get { return _config.Step; } }
        protected float minimumSpace { get { return _config.MinimumSpace; } }
        protected float movementThreshold { get { return _config.MovementThreshold; } }
        protected float smoothTime { get { return _config.SmoothTime; } }
        protected float maxSpeed { get { return _config.MaxSpeed; } }
        protected float rotationSpeed { get { return _config.RotationSpeed; } }
        protected Vector3 axisShiftMultipliers { get { return _config.AxisShiftMultipliers; } }
        protected Vector3 lookAtCenterShiftMultipliers { get { return _config.LookAtCenterShiftMultipliers; } }
        protected float lerpLookAtThreshold { get { return _config.LerpLookAtTreshold; } }
        public float padding { get { return _config.Padding; } }
        public float roiThreshold { get { return _config.ROIThreshold; } }
        public AnimationCurve roiDamping { get { return _config.ROIDamping; } }
        public bool useStartingCamData { get { return _config.UseStartingCamData; } }
        protected Vector3 cameraStartingPos { get { return _config.CameraStartingPos; } }
        protected Vector3 cameraStartingRot { get { return _config.CameraStartingRot; } }
        public bool drawDebug { get { return _config.Debug; } }
        public bool verbose { get { return _config.Verbose; } }
        protected float deltaTime { get; private set; }
        protected float totalTime { get; private set; }
    }
}
