/*
 * Writes the robot's BaseAttack stat into a Text through the inspector format; with the default
 * "{0:n0}", 4200 reads "4,200" in an English culture.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotBaseAttackView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}";
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            this._uiComponent.text = string.Format(this._format, model.RobotStats.BaseAttack);
        }

        #endregion
    }
}
