/*
 * Shows the base skill regen multiplied by 100 in a Text, so 0.12 displays as 12 under the default
 * n0 format.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class RobotStatsBaseSkillRegenView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";

    protected override void OnAllChecked(RobotStatsModel model) {
      _uiComponent.text = string.Format(_format, model.Stats.BaseSkillRegen * 100f);
    }
  }
}
