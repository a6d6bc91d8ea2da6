/*
 * Popup for lacking arena energy whose Initialize does nothing, so it needs no data and prepares
 * no views.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Common.Singleton;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class InsufficientArenaEnergyPopupController : BasePopupController
    {
        public override void Initialize()
        {

        }
    }
}
