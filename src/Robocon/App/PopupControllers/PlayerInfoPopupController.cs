/*
 * A player info popup that needs no data or setup. Its one action, OnVipPoints, pushes the ASC
 * bank popup through the popup system with no blocker.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class PlayerInfoPopupController : BasePopupController
	{
		public override void Initialize()
		{
		}

        public void OnVipPoints()
        {
            BridaFen.MVP.Popups.PopupSystemController.instance.Push(new BridaFen.MVP.Popups.Messages.PopupRequestModel("Popups/ASCBankPopup", BridaFen.MVP.Popups.Messages.BlockerType.None));
        }
	}
}
