using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Simple VFX/SFX based on a single Unity 5.x Mecanim Animator.
    ///
    /// Allows for separate anim clips and trigger parameter names for play and stop.
    /// Plays the unique play trigger and waits for the specified event, then completes.
    ///
    /// Players Unity 5.x Mecanim Animator
    /// </summary>
    public class AnimationVFX :
        VFXBase
    {
        [SerializeField] private Animator _animator;
        [SerializeField] private AnimEventHelper _eventHelper;
        [SerializeField] private AnimationSelector _animationSelector;
        private AnimationSelector.Entry _animationEntry = null;
        private bool _done;

        /// <summary>
        /// Running means a play has started and its done event or timeout has not yet fired, so an
        /// idle effect reports false.
        /// </summary>
        [Inspect] protected override bool IsRunning
        {
            get { return !_done; }
        }

        #region Unity

        protected override void Awake()
        {
            base.Awake();

            // Start idle, so an effect that never plays, or whose Awake returns early, is never
            // seen as running.
            _done = true;

            // If no animator was specified, try to find one
            if (_animator == null)
                _animator = gameObject.GetComponent<Animator>();
            if (_animator == null)
                _animator = gameObject.GetComponentInChildren<Animator>();
            // Without an animator the remaining lookups are skipped and PlayPrimitive returns
            // early, leaving the effect idle.
            if (_animator == null) 
                return;

            // If no event helper was specified, try to find one.
            if (_eventHelper == null) 
                _eventHelper = gameObject.GetComponent<AnimEventHelper>();
            if (_eventHelper == null) 
                _eventHelper = gameObject.GetComponentInChildren<AnimEventHelper>();
            if (_eventHelper == null) 
                return;

            // If no animation selector was specified, try to find one.
            if(_animationSelector == null)
                _animationSelector = gameObject.GetComponent<AnimationSelector>();
            if(_animationSelector == null)
                _animationSelector = gameObject.GetComponentInChildren<AnimationSelector>();

            if(_animationSelector == null) return;
        }

        /// <summary>
        /// Subclasses return a key for the selector; null is passed through as is and the selector
        /// decides what it maps to.
        /// </summary>
        protected virtual string ChooseAnimation()
        {
            return null;
        }

        #endregion

        #region Primitives

        protected override void PlayPrimitive()
        {
            // If the animator or the EventHelper is missing, abort.
            if (_animator == null || 
                _eventHelper == null || 
                _animationSelector == null) return;

            // Select the animation to play.
            _animationEntry = _animationSelector.Select(ChooseAnimation());
            // Only play if there's a valid animation.  
            if (_animationEntry == null) return;

            // Play it!
            _done = false;
            // Register the wait before firing the trigger so a done event raised right away is not
            // missed. The callback marks done whether the event arrived or the timeout elapsed.
            _eventHelper.WaitForEvent(
                _animationEntry.doneEvent,
                _animationEntry.doneEventTimeout,
                cancel => { _done = true; }
                );
            _animator.SetTrigger(_animationEntry.playTrigger);
        }

        protected override void PausePrimitive()
        {
            if (_animator == null) return;
            // Disabling the animator freezes it in place; re-enabling resumes from the same state.
            _animator.enabled = false;
        }

        protected override void UnPausePrimitive()
        {
            if (_animator == null) return;
            _animator.enabled = true;
        }

        protected override void StopPrimitive()
        {
            // Stop only fires a trigger when a play has selected an entry; it does not set _done,
            // which stays false until the done event or timeout arrives.
            if (_animator == null ||
                _eventHelper == null ||
                _animationSelector == null ||
                _animationEntry == null) return;

            _animator.SetTrigger(_animationEntry.stopTrigger);
        }

        #endregion
    }
}
