/*
 * Shows an ASC store item in a cut-in popup next to the ASC entry returned by master data's
 * GetASC(0). Initialize closes the popup if the data is missing, or if either view model is
 * neither assigned nor found below this component. It fills both models only once all three checks
 * pass.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class CreditPurchaseCutInPopupController : 
        BasePopupController<ASCStoreItem>
    {
        [SerializeField]
        ASCModel _currentModel;

        [SerializeField]
        ASCStoreItemModel _ASCStoreModel;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Close();
                return;
            }

            if (_currentModel == null)
            {
                _currentModel = ComponentUtility.FindComponentBottom<ASCModel>(this);
                if (_currentModel == null)
                {
                    Close();
                    return;
                }
            }


            // The search runs only when the inspector field is empty.
            if (_ASCStoreModel == null)
            {
                _ASCStoreModel = ComponentUtility.FindComponentBottom<ASCStoreItemModel>(this);
                if (_ASCStoreModel == null)
                {
                    Close();
                    return;
                }
            }

            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            _currentModel.SetModel(masterData.GetASC(0));
            _ASCStoreModel.SetModel(_modelData);
        }
    }
}
