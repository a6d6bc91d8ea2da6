/*
 * Passes when the tutorial data marks the step id from Param as complete; if no TutorialSystem
 * instance exists, the check fails.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.App.Tutorial;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class TutorialStepFinishedCondition : BaseTutorialCondition
    {
        private int _stepId;

        public TutorialStepFinishedCondition(ThriftMasterData.TutorialCondition model)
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
            get { return ConditionType.TutorialStepFinished; }
        }

        public override bool IsConditionMet()
        {
            // Asking IsInstantiated first keeps the check from going through instance when no
            // TutorialSystem exists.
            var tutorial = SingletonUnit<TutorialSystem>.IsInstantiated() ? SingletonUnit<TutorialSystem>.instance : null;
            if (tutorial == null)
            {
                return false;
            }
            return tutorial.Data.isComplete(_stepId);
        }
    }
}
