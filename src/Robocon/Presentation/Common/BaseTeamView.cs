/*
 * Empty abstract base views bound to TeamModel: one plain, and one that also carries a UIBehaviour
 * component type.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common {
  public abstract class BaseTeamView : SingleEventView<TeamModel> {
  }

  public abstract class BaseTeamView<V> : SingleEventView<V, TeamModel> where V : UnityEngine.EventSystems.UIBehaviour {
  }
}
