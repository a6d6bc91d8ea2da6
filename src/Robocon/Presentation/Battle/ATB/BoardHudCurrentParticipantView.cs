/*
 * Copies the participant whose turn is active into two sub-models: its battle data and its robot
 * body. While the board has no current turn, nothing is updated, so the previous participant stays
 * on screen.
 */
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class BoardHudCurrentParticipantView : SingleEventView<BoardModel>
	{
	    [SerializeField]
	    private BattleParticipantModel currentParticipantModel;

        [SerializeField]
        private RobotBodyModel currentParticipantBodyModel;

        protected override void OnAllChecked(BoardModel model)
		{
			if(model.CurrentTurn == null)
				return;

			// Either serialized reference may be left unassigned, and each one is skipped on its
			// own.
			if(currentParticipantModel != null)
				currentParticipantModel.SetModel(model.CurrentTurn.currentParticipant);

            if(currentParticipantBodyModel != null)
            {
                var currentParticipant = model.CurrentTurn.currentParticipant;
                currentParticipantBodyModel.SetModel(currentParticipant.Robot);
            }
		}
	}
}
