/*
 * Two abstract base views for StageResultRobotModel, one plain and one with a UIBehaviour
 * component type, both apply the same check. After the base check passes, they log a warning and
 * return false when the model holds no Result.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse {
  public abstract class BaseStageResultRobotView : SingleEventView<StageResultRobotModel> {
    protected override bool CheckModel(StageResultRobotModel model) {
      if (!base.CheckModel(model)) {
        return false;
      }

      // This guard lets subclasses read model.Result and DeltaXP, both of which dereference the
      // result.
      if (model.Result == null) {
        Debug.LogWarning("Result Robot Model is null");
        return false;
      }

      return true;
    }
  }

  public abstract class BaseStageResultRobotView<V> : SingleEventView<V, StageResultRobotModel> where V : UnityEngine.EventSystems.UIBehaviour {
    protected override bool CheckModel(StageResultRobotModel model) {
      if (!base.CheckModel(model)) {
        return false;
      }

      if (model.Result == null) {
        Debug.LogWarning("Result Robot Model is null");
        return false;
      }

      return true;
    }
  }
}
