/*
 * Shows event points earned in an arena result by passing the received data's inner Result to a
 * serialized ArenaResultModel view. That view is separate from the ArenaResultModel object
 * received as data.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class EventPointGetCutInPopupController :
        BasePopupController<ArenaResultModel>
    {
        [SerializeField]
        ArenaResultModel _model;

        public override void Initialize()
        {
           _model.SetModel(_modelData.Result);
        }
    }
}
