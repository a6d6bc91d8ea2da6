using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows the HP regen gain over base, multiplied by 100, or the no-boost text when there is no
  /// gain.
  /// </summary>
  public class RobotStatsHPRegenBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      // Scaled before the test, so 0.08 against a base of 0.05 becomes 3. A zero or negative gain
      // shows _noBoostText.
      float difference = (model.Stats.HPRegen - model.Stats.BaseHpRegen) * 100f;

      if (difference <= 0f) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
