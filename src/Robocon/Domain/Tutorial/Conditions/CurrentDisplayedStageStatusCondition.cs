/*
 * Passes when the displayed StageResultModel holds a result for the configured stage ID with the
 * configured outcome.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	public class CurrentDisplayedStageStatusCondition : BaseTutorialCondition<StageResultModel>
	{
		private int _stageId;
		private BattleResultType _status;

		public CurrentDisplayedStageStatusCondition(TutorialCondition model)
		{
			this.SetModel(model);

			if (model == null)
				return;

			if (string.IsNullOrEmpty(_model.Param))
				return;

			// Param holds the stage ID, then the outcome as an int, e.g. "[3, 1]" gives stage 3
			// and outcome value 1. With fewer than two values, both fields stay 0.
			var parameters = CleanArray(_model.Param);
			if(parameters.Length < 2)
				return;

			_stageId = ConvertToInt(parameters[0]);
			_status  = (BattleResultType) ConvertToInt(parameters[1]);
		}

		public override ConditionType Type
		{
			get
			{
				return ConditionType.StageStatus;
			}
		}

		public override bool IsConditionMet()
		{
			if(!GetObject())
				return false;

			if(_object.IsEmpty)
				return false;

			return _object.Result.StageId == _stageId && _object.Result.Outcome == _status;
		}
	}
}
