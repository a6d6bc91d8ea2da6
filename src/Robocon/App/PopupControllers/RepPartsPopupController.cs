/*
 * Shows a pilot in the popup. When no PilotModel is wired, it obtains one on this object through
 * EnsureComponent before passing the request's Pilot to it.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.MVP.Popups.Base;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class RepPartsPopupController : BasePopupController<Pilot>
    {
        [SerializeField] private PilotModel _model;

        public override void Initialize()
        {
            if (_model == null)
            {
                this._model = this.EnsureComponent<PilotModel>();
            }

            this._model.SetModel(this._modelData);
        }
    }
}
