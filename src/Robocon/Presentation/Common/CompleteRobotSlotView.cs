/*
 * Shows the robot's zero-based Slot as a one-based number in a Text, through the inspector format.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotSlotView : BaseCompleteRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0}";

        public CompleteRobotSlotView() : base()
        {
            // nop
        }

        protected override void OnAllChecked(CompleteRobotModel model)
        {
            // Slot 0 becomes 1, so with format "Slot {0}" the first slot reads "Slot 1".
            int num = model.Robot.Slot + 1;
            var format = this._format;
            this._uiComponent.text = string.Format(format, num);
        }
    }
}
