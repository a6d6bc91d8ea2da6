/*
 * Shows a team's total remaining health on a projected slider, together with a projection of that
 * total after the current turn's chosen action. OnAllChecked drops old subscriptions, fetches the
 * team from the simulation, subscribes to each member's RemainingHealthChanged and refreshes the
 * slider including its maximum. Every later health change refreshes current and projected values
 * without touching the maximum. OnDestroy removes the subscriptions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB.AI;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Domain.Battle
{
    public class BattleTeamHealthMeter : BaseBoardView
    {
        /// <summary>
        /// Cast to int and used as the team index: Player is 0 and Enemy is 1.
        /// </summary>
        public enum TeamType
        {
            Player,
            Enemy
        }
        [SerializeField]
        private TeamType TeamID;
        [SerializeField]
        private ProjectedSliderView _projectedHealthSlider;
        private IEnumerable<IBattleParticipant> _participants;

        protected override void OnAllChecked(Presentation.Battle.ATB.BoardModel model)
        {
            if (_projectedHealthSlider == null)
            {
                return;
            }

            // Releasing before fetching keeps a repeated OnAllChecked from leaving handlers on the
            // previous team list.
            ReleaseParticipants();
            FetchParticipants();
            UpdateSliderValues(true);
        }

        void OnDestroy()
        {
            ReleaseParticipants();
        }

        private void FetchParticipants()
        {
            _participants = _model.Simulation.GetTeam((int)TeamID, true);
            if (_participants == null) return;

            foreach (var p in _participants)
            {
                p.RemainingHealthChanged += OnRemainingHealthChanged;
            }
        }

        private void ReleaseParticipants()
        {
            if (_participants == null) return;

            foreach (var p in _participants)
            {
                p.RemainingHealthChanged -= OnRemainingHealthChanged;
            }
            // Cleared so a second release, such as in OnDestroy, does nothing.
            _participants = null;
        }

        private void UpdateSliderValues(bool setMax = false)
        {
            if (_participants == null || _projectedHealthSlider == null) return;

            // An empty team sums to 0.
            int currentHealth = _participants.Sum(p => p.RemainingHealth);
            int projectedHealth = currentHealth;

            // A projection is shown only while an action is chosen and not yet executing;
            // otherwise projected health equals current health.
            if (_model.CurrentTurn != null && _model.CurrentTurn.currentAction != null && !_model.ExecutingActionTurn)
            {
                IScoringBoard scoringBoard = _model.CurrentTurn.scoringBoard;
                // The projected team is read from the simulation the scoring board builds for the
                // chosen action.
                IBattleSimulation projectedSimulation = scoringBoard.GetProjectedSimulation(_model.CurrentTurn.currentAction);
                projectedHealth = projectedSimulation
                    .GetTeam((int)TeamID, false)
                    .Sum(p => p.RemainingHealth);
            }

            if (setMax)
            {
                // Example: members with Hp 100 and 80 give a max of 180; remaining health of 60
                // and 80 gives a current value of 140.
                int maxHealth = _participants.Sum(p => p.Stats.Hp);
                _projectedHealthSlider.MaxValue = maxHealth;
            }
            _projectedHealthSlider.CurrentValue = currentHealth;
            _projectedHealthSlider.ProjectedValue = projectedHealth;
        }

        /// <summary>
        /// The argument is ignored because the whole team is summed again.
        /// </summary>
        private void OnRemainingHealthChanged(int remainingHealth)
        {
            UpdateSliderValues();
        }
    }
}
