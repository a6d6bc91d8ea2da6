/*
 * Shows at most one of four highlight objects on a cell, chosen from its candidate and target
 * status, and hides the others. Checks run in priority order. A valid candidate gets the
 * potential-target highlight. An ally or enemy with no candidate status gets the current
 * highlight. A selected candidate gets the enemy or ally highlight. Anything else hides all four.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using global::UnityEngine;

    public class CellRepresentationSelectedTargetView : BaseCellRepresentationView
    {
        [SerializeField] GameObject _allyHighlightGameObject;
        [SerializeField] GameObject _enemyHighlightGameObject;
        [SerializeField] GameObject _currentHighlightGameObject;
        [SerializeField] GameObject _potentialTargetHighlightGameObject;
        GameObject[] _highlightGameObjects;

        protected override void Awake()
        {
            base.Awake();
            // The array is filled once from the serialized references, so assigning one of the
            // fields later does not change which objects get toggled.
            _highlightGameObjects = new GameObject[] { _allyHighlightGameObject, _enemyHighlightGameObject, _currentHighlightGameObject, _potentialTargetHighlightGameObject };
        }

        protected override void OnAllChecked(CellRepresentationModel model)
        {
            SetTargetSelection();
        }

        void SetTargetSelection()
        {
            if (_model.Cell.CellActionCandidateStatus == CellRepresentation.TargetByActionCandidateStatus.VALID_CANDIDATE)
            {
                ActiveTargetSelection(_potentialTargetHighlightGameObject);
                return;
            }

            // An ally or enemy target that is not a candidate counts as the current target, and
            // this is checked before the selected-candidate cases.
            if ((_model.Cell.CellActionCandidateStatus == CellRepresentation.TargetByActionCandidateStatus.NONE) && (_model.Cell.CellTargetSelectionStatus == CellRepresentation.CellTargetStatus.ALLY || _model.Cell.CellTargetSelectionStatus == CellRepresentation.CellTargetStatus.ENEMY))
            {
                ActiveTargetSelection(_currentHighlightGameObject);
                return;
            }

            if ((_model.Cell.CellActionCandidateStatus == CellRepresentation.TargetByActionCandidateStatus.SELECTED_CANDIDATE && _model.Cell.CellTargetSelectionStatus == CellRepresentation.CellTargetStatus.ENEMY))
            {
                ActiveTargetSelection(_enemyHighlightGameObject);
                return;
            }

            if ((_model.Cell.CellActionCandidateStatus == CellRepresentation.TargetByActionCandidateStatus.SELECTED_CANDIDATE && _model.Cell.CellTargetSelectionStatus == CellRepresentation.CellTargetStatus.ALLY))
            {
                ActiveTargetSelection(_allyHighlightGameObject);
                return;
            }

            ActiveTargetSelection();
        }

        /// <summary>
        /// Comparison is by reference, so only the passed object ends up active; the null default
        /// matches nothing and turns every highlight off.
        /// </summary>
        void ActiveTargetSelection(GameObject highlightGameObject = null)
        {
            foreach (GameObject go in _highlightGameObjects)
            {
                go.SetActive((go == highlightGameObject));
            }
        }
    }
}
