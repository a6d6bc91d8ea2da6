/*
 * Writes the skill's required core version into a Text through the serialized format, which has no
 * default value.
 */
using BridaFen.MVP.Common;

using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class SkillRequiredVersionView : BaseSkillView<Text> {
    [SerializeField]
    string _format;

    protected override void OnAllChecked(SkillModel model) {
      _uiComponent.text = string.Format(_format, model.Skill.ReqCoreVer);
    }
  }
}
