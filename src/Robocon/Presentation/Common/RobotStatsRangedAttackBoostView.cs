using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows how much the total current ranged attack exceeds the total base ranged attack across
  /// physical, thermal and electrical, or the no-boost text otherwise.
  /// </summary>
  public class RobotStatsRangedAttackBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      int boost = model.Stats.BaseRangedAttackPhysical;
      boost += model.Stats.BaseRangedAttackThermal;
      boost += model.Stats.BaseRangedAttackElectrical;

      float attack = model.Stats.RangedAttack.Physical;
      attack += model.Stats.RangedAttack.Thermal;
      attack += model.Stats.RangedAttack.Electrical;

      // Float minus an int sum. For example, a current 9.6+6+6 against a base of 6+6+6 leaves 3.6,
      // which n0 shows as 4; any result of zero or less shows _noBoostText.
      float difference = attack - boost;

      if (difference <= 0f) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
