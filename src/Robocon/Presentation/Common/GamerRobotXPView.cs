/*
 * Shows XP progress in the current level as gained over maximum; with the default format, 1500 of
 * 2000 reads "1,500/2,000" in an English culture.
 */
using BridaFen.Robocon.Domain.Stats;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotXPView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format = "{0:n0}/{1:n0}";

        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            GamerRobotStats stats = model.RobotStats;
            this._uiComponent.text = string.Format(this._format, stats.XpGainCurrentLevel, stats.MaxXPCurrentLevel);
        }

        #endregion 
    }
}
