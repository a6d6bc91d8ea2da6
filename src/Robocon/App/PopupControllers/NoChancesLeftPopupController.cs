/*
 * Offers to pay to reset the clear limit of a stage or of its daily mode. Initialize picks both
 * the cost pattern and the reset action according to whether the stage has a mode, so OnAction
 * relies on Initialize having run first.
 */
using System;
using UnityEngine;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class NoChancesLeftPopupController : BasePopupController<Stage>
	{
		[SerializeField] private CostPatternModel _costModel;
		[SerializeField] private GamerModel _gamer;
		private Action doReset;

		public override void Initialize()
		{
			int costPatternId;
			DailyMode mode = _modelData.Mode;
			if (mode == null)
			{
				// With no mode, the cost pattern id comes from a key-value setting and is 0 when
				// the setting is unset.
				costPatternId = KeyValue.GetIntValue ("stage_clear_limit_reset_cost_pattern", 0);
				doReset = resetStage;
			}
			else
			{
				costPatternId = mode.CostPatternId;
				doReset = resetMode;
			}
			CostPattern currentCostPattern = _gamer.Gamer.GetCurrentCostPattern (costPatternId);
			_costModel.SetModel (currentCostPattern);
		}

		private void resetStage()
		{
			StageService.instance.DailyStageClearReset (_modelData.Id);
		}

		private void resetMode()
		{
			StageService.instance.DailyModeClearReset (_modelData.ModeId);
		}

		public void OnAction()
		{
            if (this._gamer.Gamer.IsAffordable(_costModel.Cost))
            {
                doReset();
                Close();
            }
            else
            {
                Close();
                SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel("Popups/ASCBankPopup", BlockerType.None));
            }
        }
	}
}
