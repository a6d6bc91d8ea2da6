using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows the MelAtkRng value from CoreModuleBoost() as is, with no base subtracted, or the
  /// no-boost text when it is zero or negative.
  /// </summary>
  public class RobotStatsMeleeRangeBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      int difference = model.Stats.CoreModuleBoost().MelAtkRng;

      if (difference <= 0) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
