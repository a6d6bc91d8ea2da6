/*
 * Holds camera tuning in an asset made from the editor's Create menu, exposed through read-only
 * properties. The tuning covers movement and smoothing, framing space, axis and look-at shifts, a
 * fixed start pose, debug switches and per-heuristic settings. BattleCameraHeuristicBase gives
 * heuristics a shared lifecycle: Setup stores the participant array and allocates a matching
 * weight array, and Teardown drops both. ConfigBase gives heuristic configs a serialized weight
 * limited to 0–1 in the inspector.
 */
namespace BridaFen.Robocon.Presentation.Battle
{
    using global::System;
    using Robocon.Presentation.Common;
    using global::UnityEngine;
    using global::UnityEngine.Serialization;
    using DiagnosticModule;
    using Logger = Common.Logger;

    /// <summary>
    /// BattleCamera falls back to assets of this type named DefaultOverviewBattleCamera and
    /// DefaultFocusBattleCamera in Resources when none are assigned.
    /// </summary>
    [CreateAssetMenu]
    public class BattleCameraConfiguration : ScriptableObject
    {
        [SerializeField, Tooltip("Should draw debug lines to debug what's happening.")] bool _debug = false;
        /// <summary>
        /// Strategies read these two flags through BattleCameraStrategyBase as drawDebug and
        /// verbose.
        /// </summary>
        [SerializeField, Tooltip("Prints state info to console.")] bool _verbose = false;

        /// <summary>
        /// Nested config types belong to the heuristic classes and are exposed below as
        /// TeamHeuristic and FocusRobotHeuristic.
        /// </summary>
        [SerializeField] TeamBattleCameraHeuristic.TeamConfig _teamHeuristic;
        [SerializeField] FocusRobotBattleCameraHeuristic.FocusRobotConfig _focusRobotHeuristic;

        // movement
        [SerializeField, Tooltip("The increment to move camera per frame (basically speed of smooth movement adjustment)")]
        float _step = 0.3f;
        [SerializeField, Tooltip("The minimum space visible in the camera's field of view (radius). Basically, how close can we get to a character. Always keep \"this\" radius visible in-frame.")]
        float _minimumSpace = 8.0f;
        [SerializeField, Tooltip("Additional space to add to minimum.")]
        float _padding = 4f;

        [SerializeField, Tooltip("How close to the ideal positon is \"close enough\". Stops trying to move at this distance. Stops \"jitterning\".")]
        float _movementThreshold = 1.0f;

        [SerializeField, Tooltip("Time to lerp positional movement from \"current\" to \"ideal\" pos.")]
        float _smoothTime = 1.0f;
        [SerializeField, Tooltip("Maximum speed for positon changes.")]
        float _maxSpeed = 1000f;
        [SerializeField, Tooltip("Speed multiplier for camera rotation.")]
        float _rotationSpeed = 2.0f;

        [SerializeField, Tooltip("How much to shift in each axis as a multiple of the \"ideal distance\" calculated.")]
        Vector3 _axisShiftMultipliers = new Vector3(0.75f, 1.5f, 1.0f);

        [SerializeField, Tooltip("How much to shift LookAt target pos as a multiple of the focal radius. What percentage of radius to shift the center in each axis.")]
        Vector3 _lookAtCenterShiftMultipliers = new Vector3(0, 0, 0);

        [SerializeField, Tooltip("Multiplier of radius. If the delta from last frame's center of interest to this frame is farther than this, smooth the movement. Otherwise, directly lookAt().")]
        float _lerpLookAtThreshold = 2f; // Multiplier of radius

        [SerializeField, Tooltip("Use Camera Pos/Rot[false] or use the Starting Pos/Rot below[true]")]
        bool _useStartingCamData = true;

        [SerializeField, Tooltip("The starting position of the camera.")]
        Vector3 _cameraStartingPos = new Vector3(17f, 15f, -4.2f);

        [SerializeField, Tooltip("The starting rotation of the camera.")]
        Vector3 _cameraStartingRot = new Vector3(32.8f, 0f, 0f);

        /// <summary>
        /// Without a tooltip: the damping curve defaults to an ease-in-out from (0, 0) to (1, 1).
        /// </summary>
        [SerializeField] float _roiThreshold = 1f;
        [SerializeField] AnimationCurve _roiDamping = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

        /// <summary>
        /// Getters only, so code can read these values but cannot change them through this class.
        /// </summary>
        public float Step { get { return _step; } }
        public float MinimumSpace { get { return _minimumSpace; } }
        public float Padding { get { return _padding; } }
        public float MovementThreshold { get { return _movementThreshold; } }
        public float SmoothTime { get { return _smoothTime; } }
        public float MaxSpeed { get { return _maxSpeed; } }
        public float RotationSpeed { get { return _rotationSpeed; } }
        public Vector3 AxisShiftMultipliers { get { return _axisShiftMultipliers; } }
        public Vector3 LookAtCenterShiftMultipliers { get { return _lookAtCenterShiftMultipliers; } }
        public float LerpLookAtTreshold { get { return _lerpLookAtThreshold; } }
        public bool Debug { get { return _debug; } }
        public bool Verbose { get { return _verbose; } }
        public bool UseStartingCamData { get { return _useStartingCamData; } }
        public Vector3 CameraStartingPos { get { return _cameraStartingPos; } }
        public Vector3 CameraStartingRot { get { return _cameraStartingRot; } }
        public float ROIThreshold { get { return _roiThreshold; } }
        public AnimationCurve ROIDamping { get { return _roiDamping; } }
        public TeamBattleCameraHeuristic.TeamConfig TeamHeuristic { get { return _teamHeuristic; } }
        public FocusRobotBattleCameraHeuristic.FocusRobotConfig FocusRobotHeuristic { get { return _focusRobotHeuristic; } }
    }

    public class BattleCameraHeuristicBase : IInspectable
    {
        protected Robocon.Domain.Battle.IBattleParticipant[] _robots;
        protected float[] _weights;

        /// <summary>
        /// The weight array has one slot per participant, so an index into _weights lines up with
        /// the same index in _robots; a null array throws when Length is read.
        /// </summary>
        public virtual void Setup(Robocon.Domain.Battle.IBattleParticipant[] robots)
        {
            _robots = robots;
            _weights = new float[_robots.Length];
        }

        /// <summary>
        /// After Teardown both arrays are null, so Setup has to run again before anything indexes
        /// them.
        /// </summary>
        public virtual void Teardown()
        {
            _robots = null;
            _weights = null;
        }

        [Serializable]
        public class ConfigBase : IBattleCameraHeuristicConfig
        {
            /// <summary>
            /// Range only limits the inspector slider; this class does not clamp values set any
            /// other way.
            /// </summary>
            [SerializeField, Range(0f, 1f)] float _weight;
            public float Weight { get { return _weight; } }
        }
    }
}
