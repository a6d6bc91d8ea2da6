/*
 * Shows the time until the next skill point, and hides the label when that time is zero or
 * negative.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerStatsNextSkillPointsETAView : BaseGamerStatsView<Text> {
        [SerializeField] private string _format;
        #region MVP
        protected override void OnAllChecked(GamerStatsModel model) {
            System.TimeSpan eta = model.Stats.ETANextPoint;
            if(eta.TotalSeconds <= 0) {
                _uiComponent.gameObject.SetActive(false);
            }
            else {
                _uiComponent.gameObject.SetActive(true);
                // The format receives the hour, minute and second components in that order; for
                // example, 3725 seconds gives 1, 2 and 5.
                _uiComponent.text = string.Format(_format, eta.Hours, eta.Minutes, eta.Seconds);
            }
        }
        #endregion
    }
}
