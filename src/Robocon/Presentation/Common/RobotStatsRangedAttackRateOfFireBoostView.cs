using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows the RngAtkRof value from CoreModuleBoost() as a float, with no base subtracted, or the
  /// no-boost text when it is zero or negative.
  /// </summary>
  public class RobotStatsRangedAttackRateOfFireBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      float difference = model.Stats.CoreModuleBoost().RngAtkRof;

      if (difference <= 0f) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
