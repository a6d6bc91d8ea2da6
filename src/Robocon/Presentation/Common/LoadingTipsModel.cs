/*
 * Holds the loading tip currently shown and notifies views when it changes. SetModel accepts null,
 * which makes the model empty but still raises the event.
 */
using ThriftMasterData;
using BridaFen.MVP.Common;
using BridaFen.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class LoadingTipsModel : MonoEventModel<LoadingTipsModel> {

        private LoadingTips _model;

        public override bool IsEmpty {
            get {
                return _model == null;
            }
        }


        public void SetModel(LoadingTips loadingTip) {
            _model = loadingTip;
            RaiseEvent (this);
        }

        public LoadingTips LoadingTips {
            get {
                return _model;
            }
        }
    }

}
