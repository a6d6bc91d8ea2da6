/*
 * Shows the current cost of refilling skill points. The cost pattern id is read from a key-value
 * setting and resolved through the player's GetCurrentCostPattern. Missing wiring or missing
 * player data leaves the popup empty.
 */
using System;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class RefillSkillPointsPopupController : BasePopupController
	{
		[SerializeField] private GamerModel _gamer;
		[SerializeField] private CostPatternModel _model;

		public override void Initialize()
		{
			if (_gamer == null)
			{
				return;
			}

			if (_gamer.Gamer == null)
			{
				return;
			}

			if (_model == null)
			{
				return;
			}
			
			string patternStr = KeyValue.GetValue ("skill_point_recharge_cost_pattern");
			// Int32.Parse throws if the setting is missing or is not an integer.
			int patternId = Int32.Parse (patternStr);

			Gamer gamer = _gamer.Gamer;

			CostPattern cost = gamer.GetCurrentCostPattern (patternId);
			_model.SetModel (cost);
		}
	}
}
