/*
 * View for a cash store item built on BaseCashStoreItemView that holds a serialized banner object;
 * its OnAllChecked override receives the model and runs no code.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using ThriftMasterData;
using UnityEngine;
namespace CashSBankItemTopWidgetView
{
    public class CashBankItemTopWidgetView : BaseCashStoreItemView
    {
        [SerializeField] private GameObject _banner;

        protected override void OnAllChecked(CashStoreItemModel model)
        {
            
        }
    }
}
