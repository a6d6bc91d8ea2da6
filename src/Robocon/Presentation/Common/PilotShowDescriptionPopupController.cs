using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Creates a popup request for the pilot description.
    /// </summary>
    public class PilotShowDescriptionPopupController : MonoEventController<PilotModel>
    {
        /// <summary>
        /// Shows the pilot description popup.
        /// </summary>
        public void OnShowPilotDescription()
        {
            // The popup path matches PopupNames.PILOT_DESCRIPTION, and the payload is the master
            // pilot rather than the PilotModel, so the popup gets a fixed snapshot.
            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<global::ThriftMasterData.Pilot>("Popups/PilotDescriptionPopup", _model.Pilot)
            );
        }
    }
}
