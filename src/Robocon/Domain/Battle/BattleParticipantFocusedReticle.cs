/*
 * Plays a reticle animation on a battle participant while the battle scene's focus is on that
 * participant, and stops it when focus moves away. Awake makes sure a TrackTarget exists and finds
 * an Animator, either the serialized one, one on this object or one in its children. CheckModel
 * rejects the model when no BattleSceneModel is found in a parent. OnAllChecked points the tracker
 * at the participant's body, subscribes to FocusChanged and applies the current focus at once.
 * OnDestroy removes that subscription.
 */
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    [RequireComponent(typeof(BridaFen.Robocon.Presentation.Battle.TrackTarget))]
    public class BattleParticipantFocusedReticle : BaseBattleParticipantView
    {
        private BattleSceneModel _battleSceneModel;
        private TrackTarget _track;
        [SerializeField]
        private Animator _animator;
        /// <summary>
        /// Records which trigger was sent last, so a focus change fires at most one Play or Stop
        /// and repeated events for the same state send nothing.
        /// </summary>
        private bool _isPlaying = false;
        [SerializeField]
        private string _playTrigger = "Play";
        [SerializeField]
        private string _stopTrigger = "Stop";

        protected override void Awake()
        {
            _track = gameObject.GetComponent<TrackTarget>();
            // RequireComponent normally adds TrackTarget, but it is added here too if it is
            // missing, so _track is never null after Awake.
            if (_track == null) { _track = gameObject.AddComponent<TrackTarget>(); }
            // A serialized Animator is used as is; otherwise this object is searched first, then
            // its children.
            if (_animator == null)
            {
                _animator = gameObject.GetComponent<Animator>();
                if (_animator == null) { _animator = gameObject.GetComponentInChildren<Animator>(); }
            }
            // These fields are filled before base.Awake runs, so code the base runs on awake
            // already sees them.
            base.Awake();
        }

        void OnDestroy()
        {
            if (_battleSceneModel != null)
            {
                _battleSceneModel.FocusChanged -= HandleFocusChanged;
            }
        }

        protected override bool CheckModel(BattleParticipantModel model)
        {
            // The scene model is cached for OnAllChecked and OnDestroy; returning false keeps the
            // base check from passing.
            _battleSceneModel = GetComponentInParent<BattleSceneModel>();
            if (_battleSceneModel == null)
            {
                return false;
            }
            return base.CheckModel(model);
        }

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            _track.Setup(model.Participant.GetComponent<IBodyComponent>(), null, null, false);
            // Removing before adding keeps a repeated OnAllChecked from subscribing the handler
            // twice; removing a handler that is absent does nothing.
            _battleSceneModel.FocusChanged -= HandleFocusChanged;
            _battleSceneModel.FocusChanged += HandleFocusChanged;
            // The event only reports later changes, so the current focus is applied now.
            HandleFocusChanged(_battleSceneModel.Focus);
        }

        private void HandleFocusChanged(IBattleParticipant focus)
        {
            // Example: focus moves from A to B, so A's reticle sends Stop and B's sends Play.
            if (focus == Model.Participant)
            {
                if (!_isPlaying)
                {
                    _animator.SetTrigger(_playTrigger);
                    _isPlaying = true;
                }
            }
            else
            {
                if (_isPlaying)
                {
                    _animator.SetTrigger(_stopTrigger);
                    _isPlaying = false;
                }
            }
        }
    }
}
