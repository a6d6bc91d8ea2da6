/*
 * Tutorial check that passes once System.Data.isComplete reports the tutorial step whose id comes
 * from Param as complete.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using ThriftMasterData;

	public class TutorialStepFinishedCondition : BaseTutorialCondition {
		private int _stepId;

		public TutorialStepFinishedCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			// An empty Param leaves _stepId at 0.
			_stepId = ConvertToInt(_model.Param);
		}

		public override ConditionType Type {
			get { return ConditionType.TutorialStepFinished; }
		}

		public override bool isConditionMet() {
			return System.Data.isComplete(_stepId);
		}
	}
}
