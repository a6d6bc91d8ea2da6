/*
 * Backs one arena opponent card. OnAttack passes the card's Opponent to whatever is hooked to
 * attack, and OpponentPopulator hooks it to the scene controller. OnDetails builds a robot list
 * from the opponent's defence deck and opens the enemy detail popup with it.
 */
using BridaFen.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.ArenaModeScene
{
	using BridaFen.Common.Singleton;
	using BridaFen.MVP.Popups;
	using BridaFen.MVP.Popups.Messages;
	using BridaFen.Robocon.Domain.Model;
	using BridaFen.Robocon.Presentation.Common.ServerResponse;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using ThriftMasterData;

	public class ArenaOpponentController :MonoBehaviour
	{
		[SerializeField] private ArenaOpponentModel _model;

		public Action<Opponent> attack;

		public void OnAttack()
		{
			if (attack != null)
			{
				attack(_model.Opponent);
			}
		}

		public void OnDetails()
		{
			var opp = this._model.Opponent;
			var pilots = opp.Pilots;
			var robots = opp.Robots;
			var deck = opp.DefDeck;
			var pilotDecks = deck.PilotIds;
			var robotDecks = deck.RobotFamilyIds;
			// PilotIds and RobotFamilyIds are read as parallel arrays by deck slot; a robot id of
			// 0 marks an empty slot, which is skipped.
			var lenRD = robotDecks.Length;
			var list = new List<CompleteRobot>();
			for (var i = 0; i < lenRD; i++)
			{
				var robotID = robotDecks[i];
				if (robotID == 0) continue;
				// Robots is indexed by the robot id directly, so every non-zero slot must have a
				// matching entry.
				var robot = robots[robotID];
				var pilotID = pilotDecks[i];
				CompletePilot pilot = null;
				// A pilot is attached only for a positive id present in Pilots; otherwise the
				// robot has none.
				if (pilotID > 0 && pilots.ContainsKey(pilotID))
				{
					pilot = new CompletePilot(pilots[pilotID]);
				}

				var robo = new CompleteRobot(robot, 1, i, pilot);
				list.Add(robo);
			}

			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<CompleteRobot[]>("Popups/EnemyDetailPopup", list.ToArray()));
		}
	}
}
