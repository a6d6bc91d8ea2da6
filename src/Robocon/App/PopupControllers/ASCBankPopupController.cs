/*
 * Popup whose info tap opens a URL popup. The serialized key names a master-data entry, and that
 * entry's value is the URL shown.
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
	public class ASCBankPopupController : BasePopupController
	{
		[SerializeField]
		private string _infoKeyValue;

		public override void Initialize()
		{

		}


		public void OnInfoTapped()
		{
			// Nothing happens if either the key or the URL it looks up is empty.
			if (!string.IsNullOrEmpty(_infoKeyValue))
			{
				//URL取得
				string url = ThriftMasterData.KeyValue.GetValue(_infoKeyValue);

				if (!string.IsNullOrEmpty(url))
				{
					SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<string>(
					"Popups/UrlPopup",
					url));
				}

			}
		}

	}
}
