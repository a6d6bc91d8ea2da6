/*
 * Writes the robot's current Attack stat into a Text; the default "{0:n0}" shows it whole and
 * grouped, so 12000 reads "12,000" in English.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotAttackView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.Attack);
        }

        #endregion
    }
}
