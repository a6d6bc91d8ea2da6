/*
 * Drives a robot's Animator in battle. At setup it sets the manufacturer parameter from master
 * data. It fires triggers with optional variant indexes and event waits, and forwards movement
 * speed to the gait helper. It also tracks which animation states are active as a bit mask. The
 * per-state behaviours found in the animator raise Entered and Exited, and between
 * OnStartExecution and OnStopExecution these are relayed as EnteredState and ExitedState and
 * folded into ActiveStateMask. Pausing disables the animator as a whole.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.App.Battle;
using BridaFen.Common;
using BridaFen.DiagnosticModule;
using BridaFen.Robocon.Presentation.Animation;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Wrapper class which manages an animator, its parameters, the possible active states, and state-event relationships.
    /// </summary>
    [RequireComponent(typeof(AnimGaitHelper))]
    [RequireComponent(typeof(AnimEventHelper))]
    public class RobotAnimation : MonoBattleParticipantComponentBase, IInspectable, IAnimationComponent
    {
        private Animator _anim;
        private Dictionary<AnimationStateType, RobotAnimationState> _animStates;
        private AnimEventHelper _animEventHelper;
        private IBattleParticipant _participant;
        private AnimGaitHelper _gaitHelper;
        /// <summary>
        /// Each active state's AnimationStateType value cast to int and OR'd together; zero
        /// whenever execution is stopped.
        /// </summary>
        private int _activeStateMask;

        public event Action<AnimationStateType> EnteredState;
        public event Action<AnimationStateType> ExitedState;
        public int ActiveStateMask => _activeStateMask;

        #region Setup/Teardown
        private void Awake()
        {
            _anim = GetComponent<Animator>();
            if (_anim == null)
            {
                _anim = GetComponentInChildren<Animator>();
            }
            // Keyed by each behaviour's State, so two behaviours reporting the same state type
            // make ToDictionary throw; each state type may appear at most once on this animator.
            _animStates = _anim.GetBehaviours<RobotAnimationState>().ToDictionary(s => s.State, s => s);
            _animEventHelper = GetComponent<AnimEventHelper>();
            _gaitHelper = GetComponent<AnimGaitHelper>();
        }

        public override void Setup(IBattleParticipant participant)
        {
            _participant = participant;
            if (_anim == null)
            {
                return;
            }

            var masterData = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            ThriftMasterData.Robot robotData;
            // A robot missing from the master data leaves ManufacturerId at whatever value the
            // animator already holds.
            if (masterData.Robot.TryGetValue(_participant.Stats.RobotID, out robotData))
            {
                _anim.SetInteger("ManufacturerId", robotData.ManufactId);
            }
        }

        public override void Teardown()
        {
            _participant = null;
        }
        #endregion

        #region Execution
        public override void OnStartExecution()
        {
            foreach (var state in _animStates.Values)
            {
                state.Entered += HandleEnteredState;
                state.Exited += HandleExitedState;
            }
            // Subscribing alone would miss states that were already running, so the mask is
            // rebuilt from IsActive once the handlers are attached.
            RefreshActiveStateMask();
        }

        private void HandleEnteredState(AnimationStateType state)
        {
            // Entering only adds a bit; no scan is needed because the entered state is known to be
            // active.
            _activeStateMask |= (int) state;
            EnteredState?.Invoke(state);
        }

        private void HandleExitedState(AnimationStateType state)
        {
            // Exit rebuilds the mask from IsActive on every state instead of clearing one bit. For
            // example, with states worth 1 and 4 active the mask is 5, and once the 4 state is no
            // longer active the scan gives 1.
            RefreshActiveStateMask();
            ExitedState?.Invoke(state);
        }

        private void RefreshActiveStateMask()
        {
            _activeStateMask = _animStates.Values.Where(s => s.IsActive).Aggregate(0, (aggregate, state) => aggregate | (int) state.State);
        }

        public override void OnPause()
        {
            _anim.enabled = false;
        }

        public override void OnUnPause()
        {
            _anim.enabled = true;
        }

        public override void OnStopExecution()
        {
            foreach (var state in _animStates.Values)
            {
                state.Entered -= HandleEnteredState;
                state.Exited -= HandleExitedState;
            }
            // Handlers are detached first, so no late exit event can rebuild the mask after it is
            // zeroed.
            _activeStateMask = 0;
        }
        #endregion

        #region IAnimationComponent
        public void WaitForEvent(string callbackEvent, float timeout = 0, Action<bool> callback = null)
        {
            _animEventHelper.WaitForEvent(callbackEvent, timeout, callback);
        }

        /// <summary>
        /// Blocking and non-blocking calls differ only in whether an event wait with timeout and
        /// callback is registered; both go through TriggerAnimation.
        /// </summary>
        public void TriggerBlockingAnimation(string trigger, int? variant, string callbackEvent, float timeout = 0, Action<bool> callback = null)
        {
            TriggerAnimation(trigger, variant, callbackEvent, timeout, callback);
        }

        public void TriggerNonBlockingAnimation(string trigger, int? variant)
        {
            TriggerAnimation(trigger, variant);
        }

        private void TriggerAnimation(string trigger, int? variant, string callbackEvent = null, float timeout = 0, Action<bool> callback = null)
        {
            if (variant != null)
            {
                // The variant selects a sub-animation through a float named after the trigger. For
                // example, trigger "Attack" with variant 2 sets "Attack_ChooseAnim" to 2.0.
                // Without a variant, that float keeps its last value.
                var animationIndex = (float)variant;
                _anim.SetFloat($"{trigger}_ChooseAnim", animationIndex);
            }
            if (callbackEvent != null)
            {
                // The wait is registered before SetTrigger, so it is already in place when the
                // triggered animation starts.
                _animEventHelper.WaitForEvent(callbackEvent, timeout, callback);
            }
            _anim.SetTrigger(trigger);
        }

        public void SetBoolParameter(string parameter, bool value)
        {
            _anim.SetBool(parameter, value);
        }
        #endregion

        #region MoveComponent
        public void TriggerMovingAnimation(float speed)
        {
            _gaitHelper.SetAnimState(speed, false);
        }

        public void StopMovingAnimation()
        {
            // Stopping is the same gait call with a speed of zero.
            _gaitHelper.SetAnimState(0, false);
        }
        #endregion
    }
}
