/*
 * Plays or stops an animator trigger depending on whether the scene's focused participant, with
 * its user-interactable skill ready, would target this view's participant. Once a BattleSceneModel
 * is found among the parents and the model passes the checks, it points the TrackTarget at the
 * participant's body and follows focus changes from the scene model. For each focus it hooks the
 * skill's IsReadyChanged event, whose handler only records readiness and raises a change flag.
 * LateUpdate then runs the targeting query and fires a trigger only when the targeted state flips.
 */
using System.Linq;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    [RequireComponent(typeof(TrackTarget))]
    public class BattleParticipantTargetedReticle : BaseBattleParticipantView
    {
        BattleSceneModel _battleSceneModel;
        TrackTarget _track;
        /// <summary>
        /// The participant currently focused in the scene; its skill's readiness event stays
        /// subscribed while it is held here.
        /// </summary>
        BattleParticipant _focus;
        /// <summary>
        /// The last state sent to the animator; a trigger fires only when the newly computed value
        /// differs from it.
        /// </summary>
        bool _targeted;

        bool _skillReady;
        /// <summary>
        /// Set true by the readiness handler, and nothing in this class resets it, so after the
        /// first readiness event the early return in LateUpdate no longer skips frames.
        /// </summary>
        bool _skillReadinessChanged;

        [SerializeField]
        Animator _animator;
        [SerializeField]
        string _playTrigger = "Play";
        [SerializeField]
        string _stopTrigger = "Stop";

        /// <summary>
        /// Resolves components before calling base.Awake. An animator assigned in the inspector
        /// wins over one on this object, which in turn wins over one found in children.
        /// </summary>
        protected override void Awake()
        {
            _track = gameObject.GetComponent<TrackTarget>();
            if (_track == null) { _track = gameObject.AddComponent<TrackTarget>(); }
            if (_animator == null)
            {
                _animator = gameObject.GetComponent<Animator>();
                if (_animator == null) { _animator = gameObject.GetComponentInChildren<Animator>(); }
            }
            base.Awake();
        }

        /// <summary>
        /// Returns false without consulting the base check when no BattleSceneModel exists among
        /// the parents. The cached scene model is later used by OnAllChecked.
        /// </summary>
        protected override bool CheckModel(BattleParticipantModel model)
        {
            _battleSceneModel = GetComponentInParent<BattleSceneModel>();
            if (_battleSceneModel == null)
            {
                return false;
            }
            return base.CheckModel(model);
        }

        protected override void OnAllChecked(BattleParticipantModel model)
        {
            _track.Setup(model.Participant.GetComponent<IBodyComponent>());
            _battleSceneModel.FocusChanged += HandleFocusChanged;
            // Applies the focus that already exists, so the reticle is correct before any
            // FocusChanged event arrives.
            HandleFocusChanged(_battleSceneModel.Focus);
        }

        void OnDestroy()
        {
            if (Model == null)
            {
                return;
            }
            // Detaches from the focused skill's event so this destroyed view is not called back.
            if (_focus != null)
            {
                UnsubscribeFrom(_focus);
                _focus = null;
            }
        }

        /// <summary>
        /// Order matters: the old focus is unsubscribed before _focus is replaced, otherwise the
        /// handler would stay attached to the previous skill.
        /// </summary>
        void HandleFocusChanged(BattleParticipant focus)
        {
            UnsubscribeFrom(_focus);
            _focus = focus;
            SubscribeTo(_focus);
        }

        /// <summary>
        /// Subscribes only when the focus has both a targeting component and a user-interactable
        /// skill, the same conditions UnsubscribeFrom checks, so each add is paired with a remove.
        /// Calling the handler right away seeds readiness for the new focus.
        /// </summary>
        void SubscribeTo(BattleParticipant focus)
        {
            if (focus == null)
            {
                return;
            }

            ITargetingComponent targeting = focus.GetComponent<ITargetingComponent>();
            if (targeting == null)
            {
                return;
            }

            if (focus.userInteractableSkill == null)
            {
                return;
            }
            focus.userInteractableSkill.IsReadyChanged += HandleFocusSkillIsReadyChanged;
            HandleFocusSkillIsReadyChanged(focus.userInteractableSkill);
        }

        void UnsubscribeFrom(BattleParticipant focus)
        {
            if (focus == null)
            {
                return;
            }

            ITargetingComponent targeting = focus.GetComponent<ITargetingComponent>();
            if (targeting == null)
            {
                return;
            }

            if (focus.userInteractableSkill == null)
            {
                return;
            }
            focus.userInteractableSkill.IsReadyChanged -= HandleFocusSkillIsReadyChanged;
            // Reading the old skill once more also raises the change flag, so LateUpdate
            // re-evaluates even when the new focus has no skill to subscribe to.
            HandleFocusSkillIsReadyChanged(focus.userInteractableSkill);
        }

        void HandleFocusSkillIsReadyChanged(Skills.Skill skill)
        {
            // Only records state; the targeting query is deferred to LateUpdate.
            _skillReady = skill.IsReady;
            _skillReadinessChanged = true;
        }

        void LateUpdate()
        {
            // The frame is skipped only when nothing changed and the skill is not ready; while the
            // skill is ready the query runs every frame.
            if (!_skillReadinessChanged && !_skillReady)
            {
                return;
            }

            ITargetingComponent targeting = _focus?.GetComponent<ITargetingComponent>();
            // True only if the focus's skill is ready, an active target search succeeds, and this
            // participant appears in either the pre-phase or the primary target list. Example: the
            // skill is ready and GetTargets returns true with null preTargets and primaryTargets
            // containing Model.Participant, which gives true.
            bool shouldTarget = _skillReady
                                && targeting != null
                                && _focus.userInteractableSkill != null
                                && _focus.userInteractableSkill.IsReady
                                && targeting.GetTargets(_focus.userInteractableSkill,
                                       out var preTargets,
                                       out var primaryTargets,
                                       isActiveSearch: true)
                                && ((preTargets != null && preTargets.Contains(Model.Participant))
                                    || (primaryTargets != null && primaryTargets.Contains(Model.Participant)));

            // Triggers fire only on transitions, so a steady state does not restart the animation
            // each frame.
            if (_targeted == shouldTarget)
            {
                return;
            }

            _targeted = shouldTarget;
            _animator.SetTrigger(_targeted == false ? _stopTrigger : _playTrigger);
        }
    }
}
