using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows how far the melee attack's dash distance exceeds the base dash distance, or the no-boost
  /// text when it does not.
  /// </summary>
  public class RobotStatsDashMeleeAttackRangeBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      int attack = model.Stats.MeleeAttack.DashDistance;

      int boostAttack = model.Stats.BaseDashDistance;
      
      int difference = attack - boostAttack;

      // Integer subtraction, so 14 against a base of 10 shows 4, and an equal or lower value shows
      // _noBoostText.
      if (difference <= 0) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
