/*
 * Points the force-update link at the Android app store URL carried by the received error. It does
 * nothing when the linker or the error is missing.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Presentation;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class ForceUpdatePopupController :
        BasePopupController<SupernovaError>
    {
        [SerializeField]
        private ForceUpdateLinkController _linker;

        public override void Initialize()
        {
            if (_linker == null)
            {
                return;
            }
            if (_modelData == null)
            {
                return;
            }
            _linker.CurrentURL = _modelData.AndroidAppstoreUrl;
        }
    }
}
