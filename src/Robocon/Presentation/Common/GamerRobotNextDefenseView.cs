/*
 * Shows how much Defense the next grade adds: stats from NextGradeSimulatedClone minus the current
 * Defense, so 500 now and 540 next reads "+40".
 */
using UnityEngine.UI;
using UnityEngine;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNextDefenseView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "+{0:n0}";

        #region implemented abstract members of SingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            var clone = model.Robot.NextGradeSimulatedClone;
            // Without a clone the text stays as it was.
            if (clone == null)
                return;
            var stats = new GamerRobotStats(clone);
            this._uiComponent.text = string.Format(this._format, stats.Defense - model.RobotStats.Defense);
        }

        #endregion
    }
}
