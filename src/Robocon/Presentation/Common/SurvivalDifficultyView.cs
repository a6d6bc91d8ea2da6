/*
 * Displays the name of the current survival region from the daily progress as the label's text,
 * with no formatting.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalDifficultyView : BaseGamerProgressView<Text> {
        #region MVP
        protected override void OnAllChecked(GamerDailyModel model) {
            _uiComponent.text = model.Progress.Survival.Region.Name;
        }
        #endregion
    }
}
