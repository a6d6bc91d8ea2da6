/*
 * Moves a participant's body across the battle grid over time. Initialize must set a positive cell
 * size before Setup, and OnStartExecution caches the grid, body and animation component, throwing
 * if either component is missing. Slide and FollowPath only store an enumerator; Update steps it
 * once per unpaused frame against a private clock, so pausing freezes movement mid-path. A new
 * call replaces a movement in progress, whose callback then never runs. Relocate jumps straight to
 * a cell.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using System;
    using System.Collections;
    using System.Linq;

    using Robocon.Domain.Battle;
    using Robocon.Domain.Battle.ATB;

    using UnityEngine;

    [Inspect]
    public class ATBLocomotionComponent : MonoBattleParticipantComponentBase, IATBLocomotionComponent
    {
        private IBattleParticipant _participant;
        private IGrid _grid;
        private IBodyComponent _body;
        private IAnimationComponent _animationComponent;

        /// <summary>
        /// Sum of deltaTime over unpaused frames only; movement progress is measured against it, so
        /// a pause does not make the body jump ahead.
        /// </summary>
        private float _time;
        /// <summary>
        /// Current movement enumerator stepped by Update; null when idle.
        /// </summary>
        private IEnumerator _movement;
        [Inspect]
        private bool _isPaused;
        /// <summary>
        /// Negative means not initialized; Setup rejects any value not above zero.
        /// </summary>
        private float _cellSize = -1.0f;

        public void Initialize(float cellSize)
        {
            _cellSize = cellSize;
        }

        public override void Setup(IBattleParticipant participant)
        {
            if (_cellSize <= 0.0f)
            {
                throw new InvalidOperationException("Trying to setup an uninitialized locomotion component!");
            }

            _participant = participant;
        }

        public override void Teardown()
        {
            _participant = null;
            // The component destroys itself, so it cannot be set up again.
            Destroy(this);
        }

        public override void OnStartExecution()
        {
            _grid = _participant.Simulation.Grid;
            _body = _participant.GetComponent<IBodyComponent>();
            if (_body == null)
            {
                throw new Exception(String.Format("Missing body component on {0}!", _participant));
            }

            _animationComponent = _participant.GetComponent<IAnimationComponent>();
            if (_animationComponent == null)
            {
                throw new Exception(String.Format("Missing animation component on {0}!", _participant));
            }

            _isPaused = false;
        }

        public override void OnPause()
        {
            _isPaused = true;
        }

        public override void OnUnPause()
        {
            _isPaused = false;
        }

        public override void OnStopExecution()
        {
            _grid = null;
            _body = null;
            // Dropping _movement abandons a movement in flight without calling its callback.
            _movement = null;
        }

        /// <summary>
        /// Slide keeps the facing and skips the moving animation; nothing moves until the next
        /// Update steps the enumerator.
        /// </summary>
        public void Slide(GridPath path, float speed = 8.0f, Action callback = null)
        {
            _movement = TranslateCoroutine(path, speed, callback, true);
        }

        public void FollowPath(GridPath path, float speed = 4.0f, Action callback = null)
        {
            _movement = TranslateCoroutine(path, speed, callback, false);
        }

        private IEnumerator TranslateCoroutine(GridPath path, float speed, Action callback, bool slide)
        {
            // The enumerator body runs lazily on the first MoveNext in Update, so _grid and
            // _cellSize are read then, not when Slide or FollowPath is called.
            var keyframes = path.cells.Select(c => _grid.GetCellPosition(c, _cellSize)).ToArray();

            // Empty path: no movement, and the callback fires on the first step.
            if (keyframes.Length == 0)
            {
                if (callback != null)
                {
                    callback();
                }

                yield break;
            }

            // Duration in seconds is keyframe count divided by speed; 5 cells at speed 4 take 1.25
            // s, and zero or negative speed means an instant move.
            var duration = speed > 0f ? keyframes.Length / speed : 0f;

            // One cell or zero duration snaps to the last cell in a single step, with no animation
            // or turning.
            if (keyframes.Length == 1 || duration == 0f)
            {
                _body.Position = keyframes[keyframes.Length - 1];

                if (callback != null)
                {
                    callback();
                }

                yield break;
            }

            if (_animationComponent != null && !slide)
            {
                _animationComponent.TriggerMovingAnimation(speed);
            }

            // Read on the first MoveNext, after Update has already added this frame's deltaTime.
            var startTime = _time;

            while (true)
            {
                var progress = (_time - startTime) / duration;
                if (progress >= 1.0f)
                {
                    break;
                }

                // Spreads progress over the Length-1 segments: 5 keyframes, progress 0.6 gives
                // 2.4, so 40% of the way from keyframes[2] to keyframes[3]. Progress stays below 1
                // here, so keyframe+1 is always in range.
                var keyframeProgress = progress * (keyframes.Length - 1);
                var keyframe = (int) keyframeProgress;
                _body.Position = Vector3.Lerp(keyframes[keyframe], keyframes[keyframe + 1], keyframeProgress - keyframe);
                if (!slide)
                {
                    // Faces along the current segment, so turns happen in steps at each cell.
                    _body.LookAt(keyframes[keyframe + 1] - keyframes[keyframe]);
                }

                yield return null;
            }

            // The loop exits before reaching progress 1, so the end cell is set exactly here.
            _body.Position = keyframes[keyframes.Length - 1];
            if (_animationComponent != null && !slide)
            {
                _animationComponent.StopMovingAnimation();
            }

            // Runs inside the final MoveNext call from Update, just before Update clears
            // _movement.
            if (callback != null)
            {
                callback();
            }
        }

        public void Relocate(CellCoordinates target)
        {
            // Does not cancel a movement in progress, whose next step will set Position again.
            var targetPosition = _grid.GetCellPosition(target, _cellSize);
            _body.Position = targetPosition;
        }

        private void Update()
        {
            if (_isPaused)
            {
                return;
            }

            _time += Time.deltaTime;

            if (_movement != null)
            {
                // False means the movement finished; clearing it stops further steps.
                if (!_movement.MoveNext())
                {
                    _movement = null;
                }
            }
        }
    }
}
