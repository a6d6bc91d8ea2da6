/*
 * Handles the buttons on one bank item. OnBuy starts a purchase of the model's LCD store item
 * through LCDService, passing OnPurchaseSuccess, which pushes the credit purchase cut-in popup.
 * OnDetails pushes the item detail popup for the ASC store item.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.ASCBankPopup
{
    public class ASCBankItemController : MonoBehaviour
    {
        [SerializeField]
        ASCStoreItemModel _model;

        public void OnBuy ()
        {
            // With no model bound there is nothing to buy, so the tap is ignored.
            if( _model == null )
                return;

            LCDService.instance.PurchaseBankItem( _model.LCDStoreItem, OnPurchaseSuccess );
        }

        public void OnDetails ()
        {
            SingletonUnit<PopupSystemController>.instance.Push( 
                new PopupRequestModel<Thrift.Protocol.TBase>( "Popups/ItemDetailPopup", _model.ASCStoreItem ) );
        }

        void OnPurchaseSuccess ()
        {
            SingletonUnit<PopupSystemController>.instance.Push( new PopupRequestModel<ASCStoreItem>( "Popups/CreditPurchaseCutIn", _model.ASCStoreItem ) );
        }
    }
}
