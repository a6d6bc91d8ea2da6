/*
 * Drives a cell's Animator color states from its model. Each time the model passes its checks, one
 * trigger is chosen and fired after every other trigger is cleared. Move highlight gives light
 * blue when the cell is selected and blue otherwise. Attack, skill and skill-area highlights give
 * yellow, purple and dark red. Selected candidates give green for allies and red for enemies, and
 * anything else resets.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using global::UnityEngine;

    public class CellRepresentationColorView3D : BaseCellRepresentationView
    {
        [SerializeField] Animator _animator;

        protected override void Awake()
        {
            base.Awake();
            // This replaces any inspector-assigned Animator with the one on this GameObject. If
            // there is none, the result is null and ActivateBackgroundColor does nothing.
            _animator = transform.GetComponent<Animator>();
        }

        protected override void OnAllChecked(CellRepresentationModel model)
        {
            SetCellBackgroundColor();
        }

        void SetCellBackgroundColor()
        {
            // Branch order sets priority: any highlight status beats candidate and target status.
            if (_model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.MOVE_ACTION)
            {
                if (_model.Cell.SelectionStatus == CellRepresentation.CellSelectionStatus.SELECTED)
                {
                    ActivateBackgroundColor("Show_LightBlue");
                }
                else
                {
                    ActivateBackgroundColor("Show_Blue");
                }
            }
            else if (_model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.ATTACK_ACTION)
            {
                ActivateBackgroundColor("Show_Yellow");
            }
            else if (_model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.SKILL_ACTION)
            {
                ActivateBackgroundColor("Show_Purple");
            }
            else if (_model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.SKILL_EFFECT_AREA || _model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.SKILL_EFFECT_AREA_SELECTABLE)
            {
                ActivateBackgroundColor("Show_DarkRed");
            }
            else if (_model.Cell.CellActionCandidateStatus == CellRepresentation.TargetByActionCandidateStatus.SELECTED_CANDIDATE)
            {
                if (_model.Cell.CellTargetSelectionStatus == CellRepresentation.CellTargetStatus.ALLY)
                {
                    ActivateBackgroundColor("Show_Green");
                }
                else if (_model.Cell.CellTargetSelectionStatus == CellRepresentation.CellTargetStatus.ENEMY)
                {
                    ActivateBackgroundColor("Show_Red");
                }
            }
            else if (_model.Cell.CellActionCandidateStatus == CellRepresentation.TargetByActionCandidateStatus.NONE && _model.Cell.CellTargetSelectionStatus == CellRepresentation.CellTargetStatus.ALLY)
            {
                ActivateBackgroundColor("Reset");
            }
            else
            {
                ActivateBackgroundColor("Reset");
            }
        }

        void ActivateBackgroundColor(string TriggerName)
        {
            if (_animator != null)
            {
                // Clearing every pending trigger first stops one that was set earlier but not yet
                // consumed from firing after this one and overriding the new color.
                foreach (AnimatorControllerParameter currentAnimatorParam in _animator.parameters)
                {
                    if (currentAnimatorParam.type == AnimatorControllerParameterType.Trigger)
                    {
                        _animator.ResetTrigger(currentAnimatorParam.name);
                    }
                }

                _animator.SetTrigger(TriggerName);
            }
        }
    }
}
