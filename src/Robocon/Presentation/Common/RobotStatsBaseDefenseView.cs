/*
 * Shows the sum of the base physical, thermal and electrical defense in a Text. For example, 10,
 * 20 and 30 display as 60 under the default n0 format.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class RobotStatsBaseDefenseView : BaseRobotStatsView<Text> {
    [SerializeField]
    string _format = "{0:n0}";
    
    protected override void OnAllChecked(RobotStatsModel model) {
      int total = model.Stats.BaseDefensePhysical;
      total += model.Stats.BaseDefenseThermal;
      total += model.Stats.BaseDefenseElectrical;

      _uiComponent.text = string.Format(_format, total);
    }
  }
}
