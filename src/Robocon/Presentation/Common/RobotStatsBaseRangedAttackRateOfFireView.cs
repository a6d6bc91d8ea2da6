/*
 * Writes the robot's base ranged rate of fire into a Text through the serialized format. The
 * default n0 format rounds away any fractional digits.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class RobotStatsBaseRangedAttackRateOfFireView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";

    protected override void OnAllChecked(RobotStatsModel model) {
      _uiComponent.text = string.Format(_format, model.Stats.BaseRangedRateOfFire);
    }
  }
}
