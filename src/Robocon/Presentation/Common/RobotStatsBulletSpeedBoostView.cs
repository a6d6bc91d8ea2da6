/*
 * Shows how far the ranged attack's bullet speed exceeds the base bullet speed, or the no-boost
 * text when it does not.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class RobotStatsBulletSpeedBoostView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    [SerializeField]
    string _noBoostText = "--";

    protected override void OnAllChecked(RobotStatsModel model) {
      float value = model.Stats.RangedAttack.BulletSpeed;
      float boostValue = model.Stats.BaseRangedAttackBulletSpeed;
      
      float difference = value - boostValue;

      // A zero or negative gap shows _noBoostText. For example, 12.7 against a base of 10 gives
      // 2.7, which n0 renders as 3.
      if (difference <= 0f) {
        _uiComponent.text = _noBoostText;
        return;
      }

      _uiComponent.text = string.Format(_format, difference);
    }
  }
}
