/*
 * Shows the participant's remaining health or, while the current turn has an action, the current
 * health next to the health projected by the scoring board's simulation.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Presentation.Common
{
	public class BattleParticipantHealthChangeView : BaseBattleParticipantDualModelView<Text> {

		[SerializeField]
		private string _format = "{0} > <color=#FF7F7FFF>{1}</color>";

        protected override void OnAllChecked(Common.BattleParticipantModel model, BoardModel model2)
        {
            if (model2.CurrentTurn.currentAction != null)
            {
                var simulation = model2.CurrentTurn.scoringBoard.GetProjectedSimulation(model2.CurrentTurn.currentAction);
                var participant = simulation.GetParticipant(model.Participant.GetRef());
                // If the participant is absent from the projection, the text keeps its previous
                // value. With the default format, values of 120 and 80 show as "120 > 80" with the
                // second number tinted.
                if (participant != null)
                {
                    _uiComponent.text = string.Format(_format, model.RemainingHealth, participant.RemainingHealth);
                }
            }
            else
            {
                _uiComponent.text = model.RemainingHealth.ToString();
            }
        }
	}
}
