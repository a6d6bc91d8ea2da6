/*
 * Two abstract base views for the server gacha model, one plain and one carrying a UIBehaviour
 * component type, share the same check. Each runs the base class's CheckModel first and then
 * returns false when the model's Gacha is null.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
  public abstract class BaseServerGachaView<T> : SingleEventView<T, ServerGachaModel> where T : UnityEngine.EventSystems.UIBehaviour {

    protected override bool CheckModel(ServerGachaModel model) {
      if (!base.CheckModel(model)) {
        return false;
      }
      
      if (model.Gacha == null) {
        return false;
      }

      return true;
    }
  }

  public abstract class BaseServerGachaView : SingleEventView<ServerGachaModel> {

    protected override bool CheckModel(ServerGachaModel model) {
      if (!base.CheckModel(model)) {
        return false;
      }
      
      if (model.Gacha == null) {
        return false;
      }

      return true;
    }
  }
}
