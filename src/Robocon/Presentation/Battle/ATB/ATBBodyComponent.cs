/*
 * Shows a battle participant's robot body and keeps it at a cached pose. Awake hides the first
 * child. Initialize must then supply the rotation and the cell size that Setup uses to put the
 * body on the participant's grid cell. Setup also makes the child the Root, shows it, adds a
 * team-coloured material controller and subscribes to Died. Position and Rotation live in private
 * fields. These are copied to Root when set and again every LateUpdate, so values set while Root
 * is null are kept. On death the component plays two effects if an FX component was found, clears
 * Root and hides the body.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using UnityEngine;
    using BridaFen.Robocon.Domain.Battle;
    using BridaFen.Robocon.Domain.Battle.FX;
    using BridaFen.Robocon.Domain.Battle.ATB;



    [RequireComponent(typeof(RobotConfig))]
    [Inspect]
    public class ATBBodyComponent : MonoBattleParticipantComponentBase, IBodyComponent
    {
        /// <summary>
        /// Effect keys passed to the FX component's PlayOneShot when the participant dies; both are
        /// played one after the other.
        /// </summary>
        public const string DESTROY_FX = "_destroy";
        public const string DESTROY_EXPLOSION_FX = "_destroyExplosion";
        private RobotConfig _config;
        [SerializeField]
        private Transform _centerOfMass;

        private IFXComponent _fxComponent;

        /// <summary>
        /// First child of this object; hidden in Awake, shown in Setup and used as Root, then
        /// hidden again on death.
        /// </summary>
        private GameObject _body;
        /// <summary>
        /// Grid cell size handed to GetCellPosition to turn the participant's cell into a world
        /// position.
        /// </summary>
        private float _cellSize;
        private RobotMaterialController _robotMaterialController;

        /// <summary>
        /// Cached pose; it is the value that counts, and Root only mirrors it.
        /// </summary>
        private Vector3 _position = Vector3.zero;
        Quaternion ITrackable.Rotation
        {
            get { return Rotation; }
        }

        private Quaternion _rotation = Quaternion.identity;

        [Inspect]
        public IBattleParticipant Participant { get; private set; }

        public Transform Root { get; private set; }

        /// <summary>
        /// True only between Setup and Teardown or death, since both clear Root.
        /// </summary>
        public bool IsValid
        {
            get { return Root != null; }
        }
        public Vector3 CenterOfMass
        {
            get
            {
                // Falls back to Origin when the body is not valid or the config has no
                // centre-of-mass transform; Origin itself falls back to the cached Position.
                return !IsValid || _config.bodyConfig.centerOfMass == null ? Origin : _config.bodyConfig.centerOfMass.position;
            }
        }
        public Vector3 Origin
        {
            get
            {
                if (!IsValid)
                    return Position;
                return Root.position;
            }
        }
        public Vector3 Position
        {
            get
            {
                return _position;
            }
            set
            {
                // Unity's Vector3 equality is approximate, so very tiny changes are ignored here.
                if (_position == value)
                {
                    return;
                }

                _position = value;

                // With no Root (before Setup, after death or Teardown) only the cache changes;
                // Setup and LateUpdate apply it later.
                if (Root != null)
                    Root.position = _position;
            }
        }

        public Quaternion Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                if (_rotation == value)
                {
                    return;
                }

                _rotation = value;

                if (Root != null)
                    Root.rotation = _rotation;
            }
        }

        private void Awake()
        {
            // Needs at least one child transform; Awake runs before Setup, so _config and _body
            // are ready there.
            _config = GetComponent<RobotConfig>();
            _body = transform.GetChild(0).gameObject;
            _body.SetActive(false);
        }

        public void Initialize(Quaternion rotation, float cellSize)
        {
            // Root is still null here, so the rotation is only cached until Setup copies it.
            Rotation = rotation;
            _cellSize = cellSize;
        }

        public override void Setup(IBattleParticipant participant)
        {
            Participant = participant;
            // The participant's grid cell is found from its reference and turned into world space
            // with the cell size from Initialize, which must have run first.
            CellCoordinates cell = Participant.Simulation.Grid.GetCell(participant.GetRef());
            Position = Participant.Simulation.Grid.GetCellPosition(cell, _cellSize);

            // Let's just move our body part from the root, 
            // if we still need root we can actually assign some other transform to it
            // no need to instantiate another object.

            Root = _body.transform;
            // The Position setter ran before Root existed, so the cached pose is copied over
            // explicitly now.
            Root.position = _position;
            Root.rotation = _rotation;

            _body.SetActive(true);   

            // A new material controller is added to the body on each Setup and given the team's
            // outline colour.
            _robotMaterialController = _body.AddComponent<RobotMaterialController>();
            _robotMaterialController.SetTeamOutlineColor(participant.TeamID);

            Participant.Died += HandleDied;
        }

        public override void Teardown()
        {
            // Needs Participant still set from Setup; clearing Root also stops LateUpdate writes.
            Participant.Died -= HandleDied;
            Participant = null;
            Root = null;
        }

        public override void OnStartExecution()
        {
            // Found per execution and dropped in OnStopExecution, so a death outside execution
            // plays no effects.
            _fxComponent = Participant.GetComponent<IFXComponent>();
        }

        private void HandleDied()
        {
            if (_fxComponent != null)
            {
                _fxComponent.PlayOneShot(DESTROY_FX, null, null);
                _fxComponent.PlayOneShot(DESTROY_EXPLOSION_FX, null, null);
            }
           

            // Clearing Root makes IsValid false and stops LateUpdate; later pose changes reach
            // only the cache.
            Root = null;
            _body.SetActive(false);
        }

        public override void OnStopExecution()
        {
            _fxComponent = null;
        }

        private void LateUpdate()
        {
            // Runs after Update each frame and puts Root back on the cached pose, overriding other
            // moves of the transform made that frame.
            if (Root != null)
            {
                Root.position = _position;
                Root.rotation = _rotation;
            }
        }

        /// <summary>
        /// Returns false and keeps the rotation when the target has no body. Example: self at
        /// (0,0,0) and target at (2,0,2) give forward (2,0,2), a 45° turn about Y.
        /// </summary>
        public bool LookAt(IBattleParticipant target)
        {
            var targetBody = target.GetComponent<IBodyComponent>();
            if (targetBody == null)
            {
                return false;
            }

            LookAt(targetBody.Position - Position);
            return true;
        }

        public void LookAt(Vector3 forward)
        {
            Rotation = Quaternion.LookRotation(forward);
        }
    }
}
