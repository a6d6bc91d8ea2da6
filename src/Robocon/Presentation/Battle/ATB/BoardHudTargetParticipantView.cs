/*
 * Shows the currently targeted participant and manages three detail panels. All three start hidden
 * in Awake. Once a current turn exists, the robot and control panels are shown and stay shown,
 * while the target panel follows whether a target is selected. Both sub-models receive null when
 * there is no target, which clears them.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
    public class BoardHudTargetParticipantView : SingleEventView<BoardModel>
    {
        [SerializeField]
        private BattleParticipantModel targetParticipantModel;

        [SerializeField]
        private RobotBodyModel targetParticipantBodyModel;

		[SerializeField]
		private GameObject _targetDetailsPanel;

		[SerializeField]
		private GameObject _robotDetailsPanel;

		[SerializeField]
		private GameObject _controlDetailsPanel;

		protected override void Awake()
		{
			_targetDetailsPanel.SetActive(false);
			_robotDetailsPanel.SetActive(false);
			_controlDetailsPanel.SetActive(false);
			base.Awake();
		}

        protected override void OnAllChecked(BoardModel model)
        {
            if (model.CurrentTurn == null)
            return;

			_robotDetailsPanel.SetActive(true);
			_controlDetailsPanel.SetActive(true);
            if (targetParticipantModel != null) {
				targetParticipantModel.SetModel(model.CurrentTurn.currentTarget);
				// The target panel is only toggled when targetParticipantModel is assigned;
				// without it, the panel keeps the hidden state set in Awake.
				if(model.CurrentTurn.currentTarget != null) {
					_targetDetailsPanel.SetActive(true);
				} else {
					_targetDetailsPanel.SetActive(false);
				}
			}

            if (targetParticipantBodyModel != null)
            {
                IBattleParticipant currentTarget = model.CurrentTurn.currentTarget;
                if (currentTarget != null)
                {
                    targetParticipantBodyModel.SetModel(currentTarget.Robot);
                }
                else
                {
                    targetParticipantBodyModel.SetModel(null);
                }
            }
        }
    }
}
