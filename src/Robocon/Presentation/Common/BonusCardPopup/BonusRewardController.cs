/*
 * Closes the enclosing bonus card popup when tapped: OnTap finds a BonusCardPopupController on
 * this object or its parents and calls Close, doing nothing if none exists.
 */
using UnityEngine;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.PopupControllers;

namespace BridaFen.Robocon.Presentation.Common.BonusCardPopup
{
    public class BonusRewardController : MonoBehaviour
    {
		public void OnTap()
		{
            var popupController = GetComponentInParent<BonusCardPopupController>();
            if (popupController != null)
            {
                popupController.Close();
            }
		}
	}
}
