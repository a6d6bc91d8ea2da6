/*
 * Sends the turn's target and its acting participant to one of two models by TeamID: 0 goes to
 * playerParticipantModel and any other id to enemyParticipantModel. The acting participant is
 * assigned after the target, so when both share a team the acting participant ends up in that
 * slot.
 */
using UnityEngine;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class BoardHudTeamParticipantView : SingleEventView<BoardModel>
    {
	    [SerializeField]
	    private BattleParticipantModel playerParticipantModel;

	    [SerializeField]
	    private BattleParticipantModel enemyParticipantModel;

        protected override void OnAllChecked(BoardModel model)
		{
			if(model.CurrentTurn == null)
				return;

			// A null target leaves both models untouched, so they keep their earlier values.
			if(model.CurrentTurn.currentTarget != null)
			{
				var currentTarget = model.CurrentTurn.currentTarget;
				if(currentTarget.TeamID == 0)
				{
					playerParticipantModel.SetModel(currentTarget);
				}
				else
				{
					enemyParticipantModel.SetModel(currentTarget);
				}
			}

            if (model.CurrentTurn.currentParticipant != null)
            {
                var currentParticipant = model.CurrentTurn.currentParticipant;
                if (currentParticipant.TeamID == 0)
                {
                    playerParticipantModel.SetModel(currentParticipant);
                }
                else
                {
                    enemyParticipantModel.SetModel(currentParticipant);
                }
            }
		}
	}
}
