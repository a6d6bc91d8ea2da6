/*
 * Writes the XP gained into a Text, using _zeroFormat when the gain is zero and _format otherwise.
 */
using BridaFen.MVP.Common;

using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse {
  public class StageResultRobotXPView : BaseStageResultRobotView<Text> {
    [SerializeField]
    string _format;
    [SerializeField]
    string _zeroFormat;

    protected override void OnAllChecked(StageResultRobotModel model) {
      // Exactly zero picks _zeroFormat. Any other gain, negative included, goes through _format,
      // so 35 renders with _format.
      if (model.DeltaXP == 0) {
        _uiComponent.text = string.Format(_zeroFormat, model.DeltaXP);
      } else {
        _uiComponent.text = string.Format(_format, model.DeltaXP);
      }
    }
  }
}
