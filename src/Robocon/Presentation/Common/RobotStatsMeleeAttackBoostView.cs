using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows how much the total current melee attack exceeds the total base melee attack across
  /// physical, thermal and electrical, or the no-boost text otherwise.
  /// </summary>
  public class RobotStatsMeleeAttackBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      int boost = model.Stats.BaseMeleeAttackPhysical;
      boost += model.Stats.BaseMeleeAttackThermal;
      boost += model.Stats.BaseMeleeAttackElectrical;

      float attack = model.Stats.MeleeAttack.Physical;
      attack += model.Stats.MeleeAttack.Thermal;
      attack += model.Stats.MeleeAttack.Electrical;

      // Float minus an int sum. For example, a current 8+8+8 against a base of 5+5+5 gives 9,
      // while any result of zero or less shows _noBoostText.
      float difference = attack - boost;

      if (difference <= 0f) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
