/*
 * Colors a cell's UI Image backgrounds from its model state: blue when it is highlighted for a
 * move or attack, yellow when it is a valid action candidate, and grey otherwise. Each time the
 * model passes its checks, the color is reapplied and a blink loop is restarted that alternates
 * red with the state color while the cell stays selected.
 */
namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    using global::System.Collections;
    using global::UnityEngine;
    using global::UnityEngine.UI;

    public class CellRepresentationColorView2D : BaseCellRepresentationView
    {
        [SerializeField] Image[] cellBackground;
        [SerializeField] Color _guideHexRed = Color.red;
        [SerializeField] Color _guideHexBlue = Color.blue;
        [SerializeField] Color _guideHexYellow = Color.yellow;
        [SerializeField] Color defaultCellColor = Color.grey;

        Coroutine _blinkRoutine;

        protected override void OnAllChecked(CellRepresentationModel model)
        {
            SetCellBackgroundColor();
            // Coroutines cannot be started on an inactive behaviour, so the blink is skipped then,
            // but the state color is still set.
            if (isActiveAndEnabled)
            {
                // Stopping the previous routine keeps a single blink loop, so repeated checks do
                // not stack overlapping toggles.
                if (_blinkRoutine != null)
                {
                    StopCoroutine(_blinkRoutine);
                }
                _blinkRoutine = StartCoroutine(BlinkOnSelection());
            }
        }

        IEnumerator BlinkOnSelection()
        {
            // The condition is rechecked once per half-second cycle, so deselecting ends the loop
            // within 0.5 s, leaving the state color showing.
            while (_model.Cell != null && _model.Cell.SelectionStatus == CellRepresentation.CellSelectionStatus.SELECTED)
            {
                ActivateBackgroundColor(_guideHexRed);
                yield return new WaitForSeconds(.25f);
                SetCellBackgroundColor();
                yield return new WaitForSeconds(.25f);
            }
        }

        void SetCellBackgroundColor()
        {
            // Highlight wins over candidate status, so a move-highlighted cell that is also a
            // valid candidate shows blue.
            if (_model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.ATTACK_ACTION || _model.Cell.CellHighLightStatus == CellRepresentation.HighLightStatus.MOVE_ACTION)
            {
                ActivateBackgroundColor(_guideHexBlue);
                return;
            }

            if (_model.Cell.CellActionCandidateStatus == CellRepresentation.TargetByActionCandidateStatus.VALID_CANDIDATE)
            {
                ActivateBackgroundColor(_guideHexYellow);
                return;
            }

            ActivateBackgroundColor(defaultCellColor);
        }

        void ActivateBackgroundColor(Color c)
        {
            foreach (Image bkg in cellBackground)
            {
                bkg.color = c;
            }
        }
    }
}
