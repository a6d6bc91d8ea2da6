/*
 * Writes the robot's base melee attack range into a Text through the serialized format, which by
 * default rounds to a whole number.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class RobotStatsBaseMeleeRangeView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";

    protected override void OnAllChecked(RobotStatsModel model) {
      _uiComponent.text = string.Format(_format, model.Stats.BaseMeleeAttackRange);
    }
  }
}
