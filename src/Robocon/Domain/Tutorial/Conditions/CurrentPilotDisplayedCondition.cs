/*
 * Two conditions that pass when the pilot or robot body model found in the current popup or scene
 * is non-empty and belongs to the family ID given by Param.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	public class CurrentPilotDisplayedCondition : BaseTutorialCondition<PilotModel>
	{
		private int _familyId;

		public CurrentPilotDisplayedCondition(TutorialCondition model)
		{
			this.SetModel(model);

			if (model == null)
				return;

			if (string.IsNullOrEmpty(_model.Param))
				return;

			// Param is parsed as a single int, not through CleanArray, so bracketed text such as
			// "[5]" fails to parse and yields 0. An empty Param also leaves 0.
			_familyId = ConvertToInt(_model.Param);
		}

		public override ConditionType Type
		{
			get
			{
				return ConditionType.CurrentPilotDisplayed;
			}
		}

		public override bool IsConditionMet()
		{
			if(!GetObject())
				return false;

			if(_object.IsEmpty)
				return false;

			return _object.Pilot.FamilyId == _familyId;
		}
	}

	public class CurrentRobotDisplayedCondition : BaseTutorialCondition<RobotBodyModel>
	{
		private int _familyId;

		public CurrentRobotDisplayedCondition(TutorialCondition model)
		{
			this.SetModel(model);

			if (model == null)
				return;

			if (string.IsNullOrEmpty(_model.Param))
				return;

			_familyId = ConvertToInt(_model.Param);
		}

		public override ConditionType Type
		{
			get
			{
				return ConditionType.CurrentRobotDisplayed;
			}
		}

		public override bool IsConditionMet()
		{
			if(!GetObject())
				return false;

			if(_object.IsEmpty)
				return false;

			// Only the body's family is compared, so any robot body of that family matches.
			return _object.Body.FamilyId == _familyId;
		}
	}
}
