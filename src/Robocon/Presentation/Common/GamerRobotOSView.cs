/*
 * Writes the robot's CurrentVersion Display into a Text through the inspector format. The model,
 * the robot and the version are each tested for null, and any null leaves the text unchanged.
 */
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace BridaFen.Robocon.Presentation.Common
{
    [Obsolete("Please use CoreVersionNameView")]
    public class GamerRobotOSView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format;
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            if (model != null && model.Robot != null && model.Robot.CurrentVersion != null)
            {
                CoreVersion coreVersion = model.Robot.CurrentVersion;
                this._uiComponent.text = string.Format(this._format, coreVersion.Display);
            }
        }

        #endregion 
    }
}
