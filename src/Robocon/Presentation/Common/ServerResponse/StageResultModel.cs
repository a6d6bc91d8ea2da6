/*
 * Holds a stage result response for the result screen's views. It forwards the response's Stage to
 * a child StageModel before raising the change event, and null clears both. It also carries a
 * separate viewDraw notification: views call Drawn when they finish drawing, and every subscribed
 * handler then runs, such as the glitter controller's step. With no subscriber, Drawn does
 * nothing.
 */
using UnityEngine;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.MVP.Common;
using BridaFen.MVP;
using BridaFen.Robocon.Domain.Networking;
using ThriftMasterData;
using System;


namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    public class StageResultModel : MonoEventModel<StageResultModel>
    {
        [SerializeField]
        private StageModel _stage;
        private StageResultResponse _result;

        #region Drawn
        private event Action _viewDraw;
        #endregion

        public Domain.Networking.Responses.StageResultResponse Result 
        {
            get { return _result; }
        }

        public override bool IsEmpty
        {
            get { return _result == null; }
        }

        public void SetModel(Domain.Networking.Responses.StageResultResponse result)
        {
            if (result == null)
            {
                _result = null;
                this.UpdateStageModel(null);
                RaiseEvent(this);
            }
            else
            {
                _result = result;
                this.UpdateStageModel(_result.Stage);
                RaiseEvent(this);
            }
        }

        private void UpdateStageModel(Stage stage)
        {
            if (_stage == null)
            {
                return;
            }
            _stage.SetModel(stage);
        }

        public void Drawn()
        {
            if (_viewDraw != null)
            {
                _viewDraw();
            }
        }

        public void SubscribeViewDraw(Action action)
        {
            // Subscribe and unsubscribe with the same delegate. Adding the same method twice makes
            // each Drawn call run it twice.
            this._viewDraw += action;
        }

        public void UnsubscribeViewDraw(Action action)
        {
            this._viewDraw -= action;
        }
    }
}
