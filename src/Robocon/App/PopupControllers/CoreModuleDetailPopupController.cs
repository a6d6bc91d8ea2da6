/*
 * Shows a core module's details and lets the player build or install it. The data is either a
 * CoreModuleAssignment, whose module is then looked up in master data, or a CoreModule itself. An
 * assignment adds the gamer's robot to the view, keeps the popup open after building, and is what
 * OnInstall reads its ids and slot from. Initialize registers UpdateView through
 * SubscribeOnceOnSuccess on the core module service, then draws the view once.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using Thrift.Protocol;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class CoreModuleDetailPopupController : BasePopupController<TBase>
    {

        [SerializeField]
        private CoreModuleModel _coreModuleModel;

        private CoreModuleAssignment _coreModuleAssigment;

        private CoreModule _coreModule;

        public override void Initialize()
        {
            if (_modelData is CoreModuleAssignment)
            {
                _coreModuleAssigment = _modelData as CoreModuleAssignment;
            }
            if (_modelData is CoreModule)
            {
                _coreModule = _modelData as CoreModule;
            }
            // The assignment's module id overrides any directly passed module, so both fields
            // describe the same module.
            if (_coreModuleAssigment != null)
            {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                _coreModule = md.CoreModule[_coreModuleAssigment.CoreModule];
            }

            Singleton<CoreModuleService>.instance.SubscribeOnceOnSuccess(UpdateView);
            UpdateView();
        }

        public void OnBuild()
        {
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            // Building goes ahead only when the cost fits within the gamer's cash. For example, a
            // cost of 500 against 300 cash takes the else branch and opens the
            // insufficient-currency popup for the cash item.
            if (_coreModule.Cost <= gamer.Cash)
            {
                Singleton<CoreModuleService>.instance.Craft(_coreModule.Id, UpdateView);
                // Without an assignment the popup closes at once; with one it stays open and
                // UpdateView is passed as the Craft callback.
                if (_coreModuleAssigment == null)
                {
                    Close();
                }
            }
            else
            {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                Item modelData = md.Item[(int)Const.Store.Cash];
                SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<TBase>("Popups/InsufficientCurrencyPopup", modelData));
            }
        }

        public void UpdateView()
        {
            GamerRobot gr = null;
            if (_coreModuleAssigment != null)
            {
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                gr = gamer.GamerRobotForFamilyId(_coreModuleAssigment.FamilyId);
            }
            _coreModuleModel.SetModel(_coreModule, gr);
        }

        public void OnInstall()
        {
            Singleton<CoreModuleService>.instance.Equip(_coreModuleAssigment.CoreModule, _coreModuleAssigment.FamilyId, _coreModuleAssigment.Slot, Close);

        }

        private void OnSuccess()
        {
            Close();
        }
    }
}
