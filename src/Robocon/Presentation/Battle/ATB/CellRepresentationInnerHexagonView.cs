/*
 * Shows an inner hexagon on cells highlighted for attack, skill, selectable skill area or move,
 * and hides it otherwise. While it is shown, the animator bool named by _shrinkTrigger is true for
 * unselected cells and false for the selected one.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using global::UnityEngine;

    public class CellRepresentationInnerHexagonView : BaseCellRepresentationView
    {
        [SerializeField] GameObject _innerHexagon;
        [SerializeField] Animator _animator;
        [SerializeField] string _shrinkTrigger;


        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnAllChecked(CellRepresentationModel model)
        {
            SetCellInnerHexagonStatus();
        }

        void SetCellInnerHexagonStatus()
        {
            // Plain SKILL_EFFECT_AREA is not in this list, so non-selectable effect-area cells
            // hide the hexagon.
            if (_model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.ATTACK_ACTION || _model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.SKILL_ACTION || 
                _model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.SKILL_EFFECT_AREA_SELECTABLE || _model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.MOVE_ACTION)
            {
                if (_model.Cell.SelectionStatus == CellRepresentation.CellSelectionStatus.SELECTED)
                {
                    _innerHexagon.SetActive(true);
                    _animator.SetBool(_shrinkTrigger,false);

                }
                else
                {
                    _innerHexagon.SetActive(true);
                    _animator.SetBool(_shrinkTrigger,true);
                }
            }
            else
            {
                _innerHexagon.SetActive(false);
            }
        }
    }
}
