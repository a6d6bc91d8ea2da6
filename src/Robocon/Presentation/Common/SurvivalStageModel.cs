/*
 * Event model wrapping one master data SurvivalStage. SetModel stores it and raises the change
 * event, and the model reads as empty until a non-null stage is set. Stage views such as the stage
 * button receive it through that event.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalStageModel : MonoEventModel<SurvivalStageModel> {
        private SurvivalStage _model;

        #region Override MonoEventModel
        public override bool IsEmpty {
            get {
                return _model == null;
            }
        }
        #endregion

        #region Model
        public void SetModel(SurvivalStage stage) {
            _model = stage;
            RaiseEvent(this);
        }

        public SurvivalStage Stage {
            get {
                return _model;
            }
        }
    #endregion
    }
}
