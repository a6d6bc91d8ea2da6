using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows how much the total current defense exceeds the total base defense across physical,
  /// thermal and electrical, or the no-boost text when it does not.
  /// </summary>
  public class RobotStatsDefenseBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      int boost = model.Stats.BaseDefensePhysical;
      boost += model.Stats.BaseDefenseThermal;
      boost += model.Stats.BaseDefenseElectrical;

      float value = model.Stats.Defense.Physical;
      value += model.Stats.Defense.Thermal;
      value += model.Stats.Defense.Electrical;

      // The integer base sum is promoted to float here. For example, a current 20.4+10+10 against
      // a base of 10+10+10 leaves 10.4, shown as 10 under n0.
      float difference = value - boost;

      if (difference <= 0f) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
