/*
 * Popup controller that adds no behaviour beyond its base controller.
 */
using UnityEngine;
using UnityEngine.UI;


using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class ArenaResultCutInPopupController : BasePopupController
	{
		/// <summary>
		/// Left empty, so nothing is prepared when the popup opens.
		/// </summary>
		public override void Initialize()
		{

		}

	}
}
