/*
 * Shows how much Attack the next grade adds: stats are computed from NextGradeSimulatedClone minus
 * the current Attack, so 1200 now and 1450 next reads "+250".
 */
using UnityEngine.UI;
using UnityEngine;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNextAttackView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "+{0:n0}";

        #region implemented abstract members of SingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            var clone = model.Robot.NextGradeSimulatedClone;
            // Returns early without touching the text when no next-grade clone exists.
            if (clone == null)
                return;
            var stats = new GamerRobotStats(clone);
            this._uiComponent.text = string.Format(this._format, stats.Attack - model.RobotStats.Attack);
        }

        #endregion
    }
}
