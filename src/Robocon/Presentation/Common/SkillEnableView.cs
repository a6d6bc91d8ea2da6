/*
 * Shows the target object only when the checked skill model holds a skill, and hides it when the
 * model fails its checks. A missing target is ignored.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
  public class SkillEnableView : BaseSkillView {
    [SerializeField]
    GameObject _target;

    protected override void OnAllChecked(SkillModel model) {
      if (model.Skill != null) {
        EnableTarget(true);
      } else {
        EnableTarget(false);
      }
    }

    protected override void OnModelNotChecked(SkillModel model) {
      EnableTarget(false);
    }

    void EnableTarget(bool active) {
      if (_target == null) {
        return;
      }
      
      _target.SetActive(active);
    }
  }
}
