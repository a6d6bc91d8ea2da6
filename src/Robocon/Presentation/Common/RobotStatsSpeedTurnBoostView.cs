using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows how far the current turn speed exceeds the base turn speed, or the no-boost text when it
  /// does not.
  /// </summary>
  public class RobotStatsSpeedTurnBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      float boostValue = model.Stats.BaseSpeedTurn;

      float speedValue = model.Stats.Speed.Turn;

      // Float subtraction. For example, 5.8 against a base of 4 gives 1.8, which n0 shows as 2.
      float difference = speedValue - boostValue;

      if (difference <= 0) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
