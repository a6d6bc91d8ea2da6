/*
 * Passes when the popup controller's current popup name equals the name in Param, compared in
 * lower case; having no popup open fails the check.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class SpecificPopupCondition : BaseTutorialCondition
    {
        /// <summary>
        /// Lowered popup name from Param; null when Param is missing.
        /// </summary>
        private string _givenScene;

        public SpecificPopupCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            _givenScene = _model.Param.ToLower();
        }

        public override ConditionType Type
        {
            get { return ConditionType.SpecificPopup; }
        }

        public override bool IsConditionMet()
        {
            var lastPopup = SingletonUnit<PopupSystemController>.instance.CurrentPopup;
            // The empty check comes first, so ToLower is never called on a null popup name.
            if (string.IsNullOrEmpty(lastPopup))
            {
                return false;
            }
            return string.Equals(lastPopup.ToLower(), _givenScene);
        }
    }
}
