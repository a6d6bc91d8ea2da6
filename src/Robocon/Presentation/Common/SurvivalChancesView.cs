/*
 * Shows how many reset chances remain in today's survival progress, formatted into a Text label
 * each time the daily model passes its checks.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalChancesView : BaseGamerProgressView<Text> {
        [SerializeField] private string _format;
        #region MVP
        protected override void OnAllChecked(GamerDailyModel model) {
            _uiComponent.text = string.Format(_format, model.Progress.Survival.ResetChances);
        }
        #endregion
    }
}
