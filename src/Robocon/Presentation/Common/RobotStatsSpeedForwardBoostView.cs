using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows how far the current forward speed exceeds the base forward speed, or the no-boost text
  /// when it does not.
  /// </summary>
  public class RobotStatsSpeedForwardBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      int boostValue = model.Stats.BaseSpeedFwd;

      int speedValue = model.Stats.Speed.Forward;

      int difference = speedValue - boostValue;

      // For example, 15 against a base of 12 gives 3, while an equal or lower speed shows
      // _noBoostText.
      if (difference <= 0) {
        _uiComponent.text = _noBoostText;
        return;
      }

      // Recomputes the same value as difference from the two speeds.
      _uiComponent.text = string.Format(_format, speedValue - boostValue);
    }
  }
}
