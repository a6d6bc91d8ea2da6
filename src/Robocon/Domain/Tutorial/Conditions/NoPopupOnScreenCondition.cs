/*
 * Passes while the popup controller reports no current popup; the condition reads no Param.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    
    public class NoPopupOnScreenCondition : BaseTutorialCondition
    {
        public NoPopupOnScreenCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
        }

        public override ConditionType Type
        {
            get { return ConditionType.NoPopupOnScreen; }
        }

        public override bool IsConditionMet()
        {
            var popupName = SingletonUnit<PopupSystemController>.instance.CurrentPopup;
            // An empty name counts the same as null, so both mean no popup is open.
            return string.IsNullOrEmpty(popupName);
        }
    }
}
