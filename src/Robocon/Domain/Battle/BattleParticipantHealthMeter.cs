using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Shows one participant's health on its HUD and the health it would have after the selected
    /// action. The board model (Model2) is set when the teams are spawned.
    /// </summary>
    public class BattleParticipantHealthMeter : BaseBattleParticipantDualModelView
    {
        [SerializeField]
        private ProjectedSliderView _projectedHealthSlider;
        private BattleParticipantModel _participant;

        protected override void OnAllChecked(BattleParticipantModel model, BoardModel model2)
        {
            if (_projectedHealthSlider == null)
            {
                return;
            }

            // Releasing before subscribing avoids double subscriptions when the models are
            // checked again.
            ReleaseParticipant();
            _participant = model;
            _participant.RemainingHealthChanged += OnRemainingHealthChanged;
            UpdateSliderValues(true);
        }

        void OnDestroy()
        {
            ReleaseParticipant();
        }

        private void ReleaseParticipant()
        {
            if (_participant == null) return;

            _participant.RemainingHealthChanged -= OnRemainingHealthChanged;
            _participant = null;
        }

        private void UpdateSliderValues(bool setMax = false)
        {
            if (_participant == null || _participant.Participant == null || _projectedHealthSlider == null) return;

            int currentHealth = _participant.RemainingHealth;
            int projectedHealth = currentHealth;

            // As on the team meter, a projection is only shown while an action is chosen but not
            // yet running.
            BoardModel board = Model2;
            if (board != null && board.CurrentTurn != null && board.CurrentTurn.currentAction != null && !board.ExecutingActionTurn)
            {
                var simulation = board.CurrentTurn.scoringBoard.GetProjectedSimulation(board.CurrentTurn.currentAction);
                var projected = simulation.GetParticipant(_participant.Participant.GetRef());
                if (projected != null)
                {
                    projectedHealth = projected.RemainingHealth;
                }
            }

            if (setMax)
            {
                _projectedHealthSlider.MaxValue = _participant.MaxHealth;
            }
            _projectedHealthSlider.CurrentValue = currentHealth;
            _projectedHealthSlider.ProjectedValue = projectedHealth;
        }

        private void OnRemainingHealthChanged(int remainingHealth)
        {
            UpdateSliderValues();
        }
    }
}
