using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A robot's core-module slot: opens the module's detail popup with the slot's assignment (where
    /// the module is fitted or crafted), and tells once the popup closes.
    /// </summary>
    public class CoreModuleAssignmentDetailController : MonoEventController<CoreModuleAssignmentModel>
    {
        [SerializeField] private UnityEvent _onPopupClose;

        public void OpenDetailPopup()
        {
            if (_model == null || _model.CoreModuleAssignment == null)
            {
                return;
            }
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<TBase>(PopupNames.COREMODULE_DETAIL, _model.CoreModuleAssignment, _onPopupClose.Invoke));
        }
    }
}
