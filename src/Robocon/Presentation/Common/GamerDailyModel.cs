/*
 * Wraps the player's daily progress as an event model. Awake loads the current GamerProgressDaily
 * from the SuperNova model manager, and Start subscribes to that manager's change stream through a
 * coroutine. Every new value, from either source, is stored and broadcast to listeners through
 * SetModel.
 */
using System;
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Common;
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerDailyModel : MonoEventModel<GamerDailyModel> {
        private GamerProgressDaily _model;

        #region Unity
        private void Awake() {
            GamerProgressDaily model = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
            this.SetModel(model);
        }
        protected void Start() {
            base.StartCoroutine(SuperNovaModelManager.Instance.OnChange<GamerProgressDaily>(1.0f, this.ProgressDaily));
        }
        #endregion

        #region RealtimeModel Events
        private void ProgressDaily(GamerProgressDaily progress) {
            this.SetModel(progress);
        }
        #endregion

        #region Override MonoEventModel
        /// <summary>
        /// Empty until a non-null progress object has been set, which includes the case where the
        /// manager returned null in Awake.
        /// </summary>
        public override bool IsEmpty {
            get {
                return _model == null;
            }
        }
        #endregion

        #region Model
        public void SetModel(GamerProgressDaily progress) {
            this._model = progress;
            this.RaiseEvent(this);
        }

        public GamerProgressDaily Progress {
            get { 
                return _model;
            }
        }
    #endregion
    }
}
