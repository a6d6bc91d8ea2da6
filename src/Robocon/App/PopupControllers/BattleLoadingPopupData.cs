/*
 * Carries the inputs for the battle loading popup. environmentId picks the scene and cell tile,
 * waves supply the participants, and preloadedAction runs once loading ends.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using System;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class BattleLoadingPopupData
	{
		public int environmentId = 0;
		public GridDefinition grid = null;
		public Team playerTeam = null;
		public BattleWave[] waves = null;
		public Action preloadedAction = null;
	}
}
