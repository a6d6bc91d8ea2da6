using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  /// <summary>
  /// Shows the sum of the base ranged attack physical, thermal and electrical values in a Text. For
  /// example, 5, 7 and 8 display as 20 under the default n0 format.
  /// </summary>
  public class RobotStatsBaseRangedAttackView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";

    protected override void OnAllChecked(RobotStatsModel model) {
      int attack = model.Stats.BaseRangedAttackPhysical;
      attack += model.Stats.BaseRangedAttackThermal;
      attack += model.Stats.BaseRangedAttackElectrical;

      _uiComponent.text = string.Format(_format, attack);
    }
  }
}
