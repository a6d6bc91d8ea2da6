/*
 * Shows the sum of the base melee attack physical, thermal and electrical values in a Text. For
 * example, 4, 6 and 10 display as 20 under the default n0 format.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class RobotStatsBaseMeleeAttackView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";

    protected override void OnAllChecked(RobotStatsModel model) {
      int attack = model.Stats.BaseMeleeAttackPhysical;
      attack += model.Stats.BaseMeleeAttackThermal;
      attack += model.Stats.BaseMeleeAttackElectrical;

      _uiComponent.text = string.Format(_format, attack);
    }
  }
}
