/*
 * Unity component that serves as the robot's body for battle code, exposing its transform, centre
 * of mass, radius and renderer materials, and that destroys the robot's GameObject when its
 * participant dies. It reads RobotConfig and the first SkinnedMeshRenderer found in children on
 * Awake. StartExecution caches the participant's FX component and subscribes to IsDeadChanged. On
 * death the handler uses that component to play two one-shot effects before destroying the object.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Presentation.Battle.Vehicles;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    [RequireComponent(typeof(RobotConfig))]
    [Inspect]
    public class RobotBody : MonoBehaviour, IBattleParticipantComponent, IBodyComponent
    {
        public const string DESTROY_FX = "_destroy";
        public const string DESTROY_EXPLOSION_FX = "_destroyExplosion";

        RobotConfig _config;
        IFXComponent _fxComponent;

        Renderer _renderer;
        Material[] _materials;

        [Inspect]
        public BattleParticipant Participant { get; private set; }

        public Action OnDestroyAction { get; set; }

        /// <summary>
        /// this != null uses Unity's overloaded equality, so it reports false once the component
        /// has been destroyed, even while C# references to it remain.
        /// </summary>
        public bool IsValid => this != null && transform != null;

        /// <summary>
        /// Falls back to the object's own position when no centre-of-mass transform is configured.
        /// </summary>
        public Vector3 CenterOfMass
            => (_config.bodyConfig.centerOfMass != null ? _config.bodyConfig.centerOfMass : this.transform).position;

        public Vector3 Origin => transform.position;

        public Vector3 Forward => transform.forward;

        public Transform Root => transform;

        public Material[] Materials
        {
            // Lazily caches Renderer.materials, which in Unity returns instanced copies. With no
            // renderer an empty array is cached, so callers can rely on checking Length.
            get => _materials ?? (_materials = (_renderer != null ? _renderer.materials : null) ?? new Material[] { });
        }

        public float Radius => _config.navConfig.radius;

        void Awake()
        {
            _config = GetComponent<RobotConfig>();
            _renderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        void OnDestroy()
        {
            // Destroys the cached material instances, because the copies made by
            // Renderer.materials are owned by this component.
            if (_materials != null)
            {
                foreach (var material in _materials)
                {
                    Destroy(material);
                }
                _materials = null;
            }

            OnDestroyAction?.Invoke();
        }

        public void Setup(BattleParticipant participant)
        {
            this.Participant = participant;
            gameObject.name = $"Robot {Participant}";
        }

        public void Teardown()
        {
            Participant = null;
        }

        public void StartExecution()
        {
            _fxComponent = Participant.GetComponent<IFXComponent>();
            Participant.IsDeadChanged += HandleIsDeadChanged;
        }

        public void Tick(float deltaTime)
        {
        }

        public void StopExecution()
        {
            Participant.IsDeadChanged -= HandleIsDeadChanged;
            _fxComponent = null;
        }

        private void HandleIsDeadChanged(bool isDead)
        {
            if (!isDead)
            {
                return;
            }
            // Both effects are started before Destroy, which Unity carries out only at the end of
            // the current frame.
            _fxComponent.PlayOneShot(DESTROY_FX, p: null);
            _fxComponent.PlayOneShot(DESTROY_EXPLOSION_FX, p: null);
            Destroy(this.gameObject);
        }
    }
}
