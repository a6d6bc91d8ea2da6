/*
 * Passes while the tutorial data does not mark the step id from Param as complete. It inverts the
 * finished check, except that a missing TutorialSystem also makes it fail.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.App.Tutorial;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class TutorialStepNotFinishedCondition : BaseTutorialCondition
    {
        private int _stepId;

        public TutorialStepNotFinishedCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            // The step id stays 0 without a Param.
            _stepId = ConvertToInt(_model.Param);
        }

        public override ConditionType Type
        {
            get { return ConditionType.TutorialStepNotFinished; }
        }

        public override bool IsConditionMet()
        {
            // Without a TutorialSystem instance the condition fails, so it cannot pass before that
            // system exists.
            var tutorial = SingletonUnit<TutorialSystem>.IsInstantiated() ? SingletonUnit<TutorialSystem>.instance : null;
            if (tutorial == null)
            {
                return false;
            }
            return !tutorial.Data.isComplete(_stepId);
        }
    }
}
