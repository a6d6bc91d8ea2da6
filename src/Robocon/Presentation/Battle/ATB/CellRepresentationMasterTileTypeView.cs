/*
 * Makes a cell's tile appear with a raise animation chosen by its cell type, or jumps the tile
 * straight to its final pose. On the first check only, it finds the Animator, caches clip lengths
 * by clip name, stores the model, and skips to the end pose if the cell is occupied. PlayAnimation
 * needs that first check. It either marks occupied cells finished at once or starts a coroutine
 * that sets animator parameters, waits for the summed clip lengths, then sets AnimationTriggered
 * and disables the Animator.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using global::System.Collections;
    using global::UnityEngine;
    using BridaFen.Robocon.Domain.Battle.ATB;
    using Logger = BridaFen.Robocon.Presentation.Common.Logger;

    public class CellRepresentationMasterTileTypeView : BaseCellRepresentationView
    {
        /// <summary>
        /// Lengths in seconds of clips matched by name in the runtime controller; a length stays
        /// zero when no clip name matches, which shortens the wait in BeginAnimating.
        /// </summary>
        private float _ClipLength_GroundTileRaise;
        private float _ClipLength_LowObstacleRaise;
        private float _ClipLength_HighObstacleRaise;
        private float _ClipLength_PitIrisOpen;

        /// <summary>
        /// This copy of the model is what PlayAnimation, SkipAnimation and BeginAnimating read, and
        /// it is set only on the first check.
        /// </summary>
        private CellRepresentationModel _Model;

        private Animator _AC;
        private RuntimeAnimatorController _rAC;
        /// <summary>
        /// Cleared at the start of each PlayAnimation call and set once the tile has settled, so
        /// callers can poll it per call.
        /// </summary>
        public bool AnimationTriggered { get; private set;}

        private bool _initializedPreviously;

        protected override void OnAllChecked(CellRepresentationModel model)
        {
            // Later checks return here, so model changes after the first check neither re-cache
            // lengths nor re-run the skip.
            if (_initializedPreviously)
            {
                return;
            }
            _AC = transform.GetComponent<Animator>();
            _rAC = _AC.runtimeAnimatorController;

            // Matching is by substring on upper-cased names and is not exclusive. A clip whose
            // name contains both GROUND and LOW sets both lengths, and when several clips match
            // one word, the last one in the array wins.
            for (int i = 0; i < _rAC.animationClips.Length; i++)
            {
                if (_rAC.animationClips[i].name.ToUpper().Contains("GROUND"))
                {
                    _ClipLength_GroundTileRaise = _rAC.animationClips[i].length;
                }
                if (_rAC.animationClips[i].name.ToUpper().Contains("LOW"))
                {
                    _ClipLength_LowObstacleRaise = _rAC.animationClips[i].length;
                }
                if (_rAC.animationClips[i].name.ToUpper().Contains("HIGH"))
                {
                    _ClipLength_HighObstacleRaise = _rAC.animationClips[i].length;
                }
                if (_rAC.animationClips[i].name.ToUpper().Contains("PIT"))
                {
                    _ClipLength_PitIrisOpen = _rAC.animationClips[i].length;
                }
            }

            _Model = model;
            _AC.SetBool("ShouldRaiseObstacleHigh", false);

            _initializedPreviously = true;
            // 追記 添付されていると1秒くらいで消えてしまうので、サクッと設置物をrivise
            if (_Model.Cell.IsOccupied)
            {
                // PlayAnimation starts no coroutine for occupied cells, so this is where their
                // final pose gets set.
                SkipAnimation();
            }
        }

        public void PlayAnimation()
        {
            AnimationTriggered = false;
            // 追記 Occupiedがtrueなら、出現しないのでいらねえ
            if (_Model.Cell.IsOccupied)
            {
                AnimationTriggered = true;
                // Disabling the Animator freezes the tile in the pose SkipAnimation gave it during
                // the first check.
                _AC.enabled = false;
            }
            else
            {
                StartCoroutine(BeginAnimating());
            }
        }

        void SkipAnimation()
        {
            // Each case sets the same parameters BeginAnimating sets and then jumps the state to
            // its end. A cell type with no case leaves the Animator untouched.
            switch (_Model.Cell.CellType)
            {
                case CellType.Invalid: // working as expected no more ground tiles
                    _AC.ResetTrigger("GroundRaise"); // reset since this bool is persistent
                    _AC.SetBool("ShouldRaiseObstacleHigh", false);
                    _AC.Play("GroundRaise", 0, 1); // Makes tile at final state
                    break;
                case CellType.Ground:
                    _AC.SetBool("ShouldRaiseObstacleHigh", false);
                    _AC.SetTrigger("GroundRaise");
                    _AC.Play("GroundRaise", 0, 1); // Makes tile at final state
                    break;
                case CellType.LowObstacle:
                    _AC.SetBool("ShouldRaiseObstacleLow", true);
                    _AC.SetTrigger("GroundRaise");
                    _AC.Play("Obstacle_LOW_Raise", 0, 1); // Makes tile at final state // GroundTile Final State was not being set the same above
                    break;
                case CellType.HighObstacle:
                    _AC.SetBool("ShouldRaiseObstacleHigh", true);
                    _AC.SetTrigger("GroundRaise");
                    _AC.Play("Obstacle_HIGH_Raise", 0, 1); // Makes tile at final state
                    break;
                case CellType.Pit:
                    _AC.SetBool("PitOpen", true);
                    _AC.SetTrigger("GroundRaise");
                    _AC.Play("PitOpen", 0, 1); // Makes tile at final state
                    break;
            }
        }

        IEnumerator BeginAnimating()
        {
            float animationTime = 0;

            // The wait is the ground clip plus the type's own clip. For example, a 1.0 s ground
            // clip and a 0.5 s low-obstacle clip give a 1.5 s wait. Invalid fires no trigger but
            // still waits one ground-clip length.
            switch(_Model.Cell.CellType)
            {
                case CellType.Invalid:
                    _AC.ResetTrigger("GroundRaise"); // reset since this bool is persistent
                    _AC.SetBool("ShouldRaiseObstacleHigh", false);
                    animationTime += _ClipLength_GroundTileRaise;
                    break;
                case CellType.Ground:
                    _AC.SetBool("ShouldRaiseObstacleHigh", false);
                    _AC.SetTrigger("GroundRaise");
                    animationTime += _ClipLength_GroundTileRaise;
                    break;
                case CellType.LowObstacle:
                    _AC.SetBool("ShouldRaiseObstacleLow", true);
                    _AC.SetTrigger("GroundRaise");
                    animationTime += _ClipLength_GroundTileRaise + _ClipLength_LowObstacleRaise;
                    break;
                case CellType.HighObstacle:
                    _AC.SetBool("ShouldRaiseObstacleHigh", true);
                    _AC.SetTrigger("GroundRaise");
                    animationTime += _ClipLength_GroundTileRaise + _ClipLength_HighObstacleRaise;
                    break;
                case CellType.Pit:
                    _AC.SetBool("PitOpen", true);
                    _AC.SetTrigger("GroundRaise");
                    animationTime += _ClipLength_GroundTileRaise + _ClipLength_PitIrisOpen;
                    break;
            }

            yield return new WaitForSeconds(animationTime);
            AnimationTriggered = true;
            // Disabling the Animator after the wait stops it from driving the tile any further, so
            // the tile holds the pose it reached.
            _AC.enabled = false;

        }
    }
}
