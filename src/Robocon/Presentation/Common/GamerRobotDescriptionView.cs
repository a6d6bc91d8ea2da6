/*
 * Shows the robot master's Description in a Text, upper-cased in full, so "fast scout" reads "FAST
 * SCOUT".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{

    public class GamerRobotDescriptionView : BaseGamerRobotView<Text>
    {
        public GamerRobotDescriptionView()
        {
        }

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = model.Robot.Master.Description.ToUpper();
        }
    }
}
