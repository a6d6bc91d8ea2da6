/*
 * Tapping the popup looks up a URL under the serialized key and, if one is found, pushes the URL
 * popup with it. Nothing happens when the key is empty or the lookup returns an empty string.
 */
using BridaFen.Common.Singleton;
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class BattleTipInfoPopupController : BasePopupController
	{
		[SerializeField]
		private string _infoKeyValue;

		public override void Initialize()
		{
		}

		public void OnTap()
		{
			if (string.IsNullOrEmpty(_infoKeyValue))
			{
				return;
			}

			string url = KeyValue.GetValue(_infoKeyValue);
			if (string.IsNullOrEmpty(url))
			{
				return;
			}

			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<string>("Popups/UrlPopup", url));
		}
	}
}
