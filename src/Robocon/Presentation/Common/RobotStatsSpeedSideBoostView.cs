using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows how far the current side speed exceeds the base side speed, or the no-boost text when it
  /// does not.
  /// </summary>
  public class RobotStatsSpeedSideBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      int boostValue = model.Stats.BaseSpeedSide;

      int speedBoost = model.Stats.Speed.Side;

      // Integer subtraction, so 9 against a base of 7 shows 2, and an equal or lower speed shows
      // _noBoostText.
      int difference = speedBoost - boostValue;

      if (difference <= 0) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
