/*
 * Opens the store item confirmation popup for the item held in the controller's model, and passes
 * the popup's close on to a serialized UnityEvent. OnRequestConfirmationToBuy does nothing when
 * there is no model or no Item. Otherwise it pushes a popup request that carries the item, with
 * OnPopupClose as the callback argument. OnPopupClose invokes _onCloseEvent when one is assigned.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Popups;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using BridaFen.MVP;

// Storeの商品を購入するコントローラー
namespace BridaFen.Robocon.Presentation.Common
{
    public class StoreItemBuyController : MonoEventController<StoreItemResponseModel, GamerModel>
    {
        [SerializeField]
        private UnityEvent _onCloseEvent;

        public void OnRequestConfirmationToBuy()
        {
            if (_model == null)
            {
                return;
            }
            if (_model.Item == null)
            {
                return;
            }
            var model = new PopupRequestModel<StoreItemResponse>("Popups/StoreItemConfirmationPopup", _model.Item, this.OnPopupClose);
            SingletonUnit<PopupSystemController>.instance.Push(model);
        }

        private void OnPopupClose()
        {
            if (_onCloseEvent == null)
            {
                return;
            }
            _onCloseEvent.Invoke();
        }
    }
}
