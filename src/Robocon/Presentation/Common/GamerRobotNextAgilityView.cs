/*
 * Shows how much Agility the next grade adds: stats are built from NextGradeSimulatedClone and the
 * current Agility is subtracted from them, so 80 now and 95 next reads "+15".
 */
using UnityEngine.UI;
using UnityEngine;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNextAgilityView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "+{0:n0}";

        #region implemented abstract members of SingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            var clone = model.Robot.NextGradeSimulatedClone;
            // With no next-grade clone, the text is left as it was.
            if (clone == null)
                return;
            var stats = new GamerRobotStats(clone);
            this._uiComponent.text = string.Format(this._format, stats.Agility - model.RobotStats.Agility );
        }

        #endregion
    }
}
