/*
 * Writes the robot's BaseAgility stat into a Text, before boosts, using the inspector format,
 * whose default "{0:n0}" shows 900 as "900".
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotBaseAgilityView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, (model.RobotStats.BaseAgility));
        }

        #endregion
    }
}
