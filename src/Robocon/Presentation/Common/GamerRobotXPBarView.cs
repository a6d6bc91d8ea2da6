/*
 * Fills a slider with the XP gained in the current level, out of that level's XP maximum.
 */
using BridaFen.Robocon.Domain.Stats;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotXPBarView : BaseGamerRobotView<Slider>
    {
        #region BaseSingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            GamerRobotStats stats = model.RobotStats;
            // Maximum is set first because the Slider clamps value to its range; 40 of 200 fills a
            // fifth from a zero minimum.
            this._uiComponent.maxValue = (float)stats.MaxXPCurrentLevel;
            this._uiComponent.value = (float)stats.XpGainCurrentLevel;
        }

        #endregion
    }
}
