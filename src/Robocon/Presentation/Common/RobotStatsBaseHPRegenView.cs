/*
 * Shows the base HP regen multiplied by 100 in a Text, so 0.05 displays as 5 under the default n0
 * format.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class RobotStatsBaseHPRegenView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";

    protected override void OnAllChecked(RobotStatsModel model) {
      _uiComponent.text = string.Format(_format, model.Stats.BaseHpRegen * 100f);
    }
  }
}
