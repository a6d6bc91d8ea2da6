/*
 * Shows a cash store item in a cut-in popup next to the cash currency item read from master data.
 * Initialize closes the popup when the data is missing, or when either view model is neither
 * assigned in the inspector nor found by searching below this component. It fills both models only
 * after all three checks pass.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class CashPurchaseCutInPopupController :
        BasePopupController<CashStoreItem>
    {
        [SerializeField]
        ItemModel _currentModel;

        [SerializeField]
        CashStoreItemModel _cashStoreModel;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Close();
                return;
            }

            // An inspector-assigned model is used as is; the search runs only when the field was
            // left empty.
            if (_currentModel == null)
            {
                _currentModel = ComponentUtility.FindComponentBottom<ItemModel>(this);
                if (_currentModel == null)
                {
                    Close();
                    return;
                }
            }


            if (_cashStoreModel == null)
            {
                _cashStoreModel = ComponentUtility.FindComponentBottom<CashStoreItemModel>(this);
                if (_cashStoreModel == null)
                {
                    Close();
                    return;
                }
            }


            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            _currentModel.SetModel(masterData.GetItem((int)Const.Store.Cash));
            _cashStoreModel.SetModel(_modelData);
        }
    }
}
