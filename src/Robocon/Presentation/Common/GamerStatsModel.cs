/*
 * Event model holding a GamerStats value. SetModel stores it and raises the change event, and the
 * model counts as empty while the stored stats are null.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerStatsModel : MonoEventModel<GamerStatsModel> {
        private GamerStats _model;
        public override bool IsEmpty {
            get {
                return _model == null;
            }
        }
        #region Model
        public void SetModel(GamerStats stats) {
            _model = stats;
            RaiseEvent(this);
        }
        public GamerStats Stats {
            get {
                return _model;
            }
        }
        #endregion
    }
}
