/*
 * Writes the gamer's current calculated skill points into a Text label, through a format string,
 * whenever the gamer view passes its checks.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerStatsSkillPointsView : BaseGamerView<Text> {
        #region Fields
        [SerializeField]
        private string _format;
        #endregion
        #region MVP

        protected override void OnAllChecked(GamerModel model) {
            _uiComponent.text = string.Format(_format, model.Gamer.Stats.CalculatedSkillPoints);
        }

        #endregion
    }
}
