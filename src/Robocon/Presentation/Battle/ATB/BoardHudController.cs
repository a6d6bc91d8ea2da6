/*
 * Turns HUD button presses into events. Each public handler first records the press with the
 * analytics service, then raises its event only if something has subscribed. Select passes on the
 * pressed view's action type, while Confirm and Auto raise events with no arguments.
 */
using UnityEngine;
using System;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;

namespace BridaFen.Robocon.Presentation.Battle.ATB
{
	public class BoardHudController : MonoBehaviour
	{
		public event Action<TurnActionType>	SelectedAction;
        public event Action	ConfirmedAction;
        public event Action AutoButtonAction;

        public void Select(BoardHudActionView boardActionView)
		{
			// The analytics label is the button view's GameObject name, so renaming that object in
			// the scene changes what gets recorded.
			Singleton<AnalyticsService>.instance.RecordBattleButtonPress(boardActionView.name);
			SelectActionLogic(boardActionView.actionButtonType);
		}

		private void SelectActionLogic(BridaFen.Robocon.Domain.Battle.ATB.TurnActionType actionType)
		{
			if(SelectedAction != null)
			{
				SelectedAction(actionType);
			}
		}

		public void Confirm()
		{
			Singleton<AnalyticsService>.instance.RecordBattleButtonPress("Confirm");
			if(ConfirmedAction != null)
			{
				ConfirmedAction();
			}
		}

        public void Auto()
        {
	        Singleton<AnalyticsService>.instance.RecordBattleButtonPress("Auto");
            if(AutoButtonAction != null)
            {
                AutoButtonAction();
            }
        }
	}
}
