/*
 * Shows how much AttackRange the next grade adds: stats are computed from NextGradeSimulatedClone,
 * and the current value is subtracted, so 300 now and 320 next reads "+20".
 */
using UnityEngine.UI;
using UnityEngine;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNextAttackRangeView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "+{0:n0}";

        #region implemented abstract members of SingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            var clone = model.Robot.NextGradeSimulatedClone;
            // A robot with no simulated clone leaves the text unchanged.
            if (clone == null)
                return;
            var stats = new GamerRobotStats(clone);
            this._uiComponent.text = string.Format(this._format, stats.AttackRange - model.RobotStats.AttackRange);
        }

        #endregion
    }
}
