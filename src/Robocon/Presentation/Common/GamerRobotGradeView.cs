/*
 * Shows the robot master's Grade in a Text and empties the text when the check fails.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotGradeView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format;
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            // With a format such as "grade {0}" the whole result is upper-cased, template
            // included, giving "GRADE ..."; with no format, Grade's own ToString is used and is
            // not upper-cased.
            if (!String.IsNullOrEmpty(_format))
            {
                this._uiComponent.text = string.Format(this._format, model.Robot.Master.Grade).ToUpper();
            }
            else
            {
                this._uiComponent.text = model.Robot.Master.Grade.ToString();
            }
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Empty;
        }

        #endregion
    }
}
