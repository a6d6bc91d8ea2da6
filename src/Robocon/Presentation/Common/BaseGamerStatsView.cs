/*
 * Abstract view bases for GamerStatsModel, one without and one with a typed UIBehaviour component.
 * Both override CheckModel but return exactly the base result, so concrete stats views get the
 * same validation as any other single-event view.
 */
using UnityEngine;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Common;
using UnityEngine.UI;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Model;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
    public abstract class BaseGamerStatsView : SingleEventView<GamerStatsModel> {
        #region MVP

        protected override bool CheckModel(GamerStatsModel model) {
            if(!base.CheckModel(model)) {
                return false;
            }
            return true;
        }

        #endregion
    }
    public abstract class BaseGamerStatsView<V> : SingleEventView<V, GamerStatsModel> where V : UIBehaviour {
        #region MVP

        protected override bool CheckModel(GamerStatsModel model) {
            if (!base.CheckModel(model)) {
                return false;
            }
            return true;
        }

        #endregion
    }
}
