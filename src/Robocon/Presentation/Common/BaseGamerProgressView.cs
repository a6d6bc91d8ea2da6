/*
 * Three abstract view bases bound to GamerDailyModel: one with no UI component, one with a
 * UIBehaviour component V, and one that also listens to a second model M.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
    public abstract class BaseGamerProgressView : SingleEventView<GamerDailyModel> {
    }

    public abstract class BaseGamerProgressView<V> : SingleEventView<V, GamerDailyModel> where V : UIBehaviour {
    }

    public abstract class BaseGamerProgressView<V, M> : DualEventView<V, GamerDailyModel, M> where V : UIBehaviour where M : MonoEventModel<M> {
    }
}
