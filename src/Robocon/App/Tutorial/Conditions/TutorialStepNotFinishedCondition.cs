/*
 * Inverse of the finished-step check: passes while System.Data.isComplete reports the step id
 * parsed from Param as not complete.
 */
namespace BridaFen.Robocon.App.Tutorial.Conditions {
	using ThriftMasterData;

	public class TutorialStepNotFinishedCondition : BaseTutorialCondition {
		private int _stepId;

		public TutorialStepNotFinishedCondition(TutorialCondition model) {
			SetModel(model);

			if (model == null || string.IsNullOrEmpty(_model.Param)) {
				return;
			}

			// An empty Param leaves _stepId at 0.
			_stepId = ConvertToInt(_model.Param);
		}

		public override ConditionType Type {
			get { return ConditionType.TutorialStepNotFinished; }
		}

		public override bool isConditionMet() {
			return !System.Data.isComplete(_stepId);
		}
	}
}
