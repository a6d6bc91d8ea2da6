using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows the dodge distance gain over base, multiplied by 100, or the no-boost text when there is
  /// no gain.
  /// </summary>
  public class RobotStatsDodgeBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      float difference = model.Stats.DodgeDistance - model.Stats.BaseDodgeDistance;

      // The test uses the raw gap and scaling happens only at display. For example, 0.30 against
      // 0.25 gives 0.05, which shows as 5.
      if (difference <= 0f) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference * 100);
    }
  }
}
