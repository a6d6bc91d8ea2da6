/*
 * Opens the gacha's help page in a URL popup when info is clicked. It pushes a request for the
 * popup resource with the help URL, and does nothing without a model, a gacha or a non-empty URL.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaHelpPopupController : MonoEventController<ServerGachaModel>
	{
		public void OnInfoClicked()
		{
			if (this._model == null)
			{
				return;
			}
			if (this._model.Gacha == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(this._model.Gacha.GachaData.HelpURL))
			{
				return;
			}
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<string>("Popups/UrlPopup", this._model.Gacha.GachaData.HelpURL));
		}
	}
}
