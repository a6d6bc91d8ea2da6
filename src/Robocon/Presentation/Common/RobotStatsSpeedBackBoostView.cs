using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows how far the current back speed exceeds the base back speed, or the no-boost text when it
  /// does not.
  /// </summary>
  public class RobotStatsSpeedBackBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      int boostValue = model.Stats.BaseSpeedBack;

      // Integer subtraction, so 12 against a base of 10 shows 2, and an equal or lower speed shows
      // _noBoostText.
      int difference = model.Stats.Speed.Back - boostValue;

      if (difference <= 0) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
