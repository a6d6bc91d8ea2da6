/*
 * Tells the player a currency is lacking and offers a way to get more. The data is either an ASC
 * entry or an Item, and that type decides which view model is filled and where OnAction leads. An
 * ASC entry opens the ASC bank, and an item with a store opens the cash bank when it is the cash
 * item. OnAction closes this popup in every case, even when nothing was opened.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using Store = BridaFen.Robocon.Domain.Model.Const.Store;
using BridaFen.Robocon.Presentation.Common;
using Thrift.Protocol;
using ThriftMasterData;
using UnityEngine;
using Item = ThriftMasterData.Item;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class InsufficientCurrencyPopupController :
        BasePopupController<TBase>
    {
        [SerializeField]
        ItemModel _itemModel;

        [SerializeField]
        ASCModel _ascModel;

        public override void Initialize()
        {
            if (_modelData is ASC)
            {
                _ascModel.SetModel(_modelData as ASC);
            }

            if (_modelData is Item)
            {
                _itemModel.SetModel(_modelData as Item);
            }
        }

        public void OnAction()
        {
            if (_modelData is ASC)
            {
                PopupSystemController psc = SingletonUnit<PopupSystemController>.instance;
                psc.Push(new PopupRequestModel("Popups/ASCBankPopup"));
            }
            else if (_modelData is Item && (_modelData as Item).HasStore)
            {
                // The item id is read as a store value, so only an item whose id equals Store.Cash
                // reaches a bank.
                Store store = (Store) (_modelData as Item).Id;
                switch (store)
                {
                    case Store.Cash:
                    {
                        PopupSystemController psc = SingletonUnit<PopupSystemController>.instance;
                        psc.Push(new PopupRequestModel("Popups/CashBankPopup"));
                        break;
                    }
                }
            }

            Close();
        }
    }
}
