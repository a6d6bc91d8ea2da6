/*
 * Shows a robot's body data. When no RobotBodyModel is assigned, one is obtained through
 * EnsureComponent before the popup's Robot is passed to it.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class GradePopupController : BasePopupController<Robot>
    {
        [SerializeField]
        RobotBodyModel _model;

        public override void Initialize()
        {
            if (_model == null)
            {
                _model = ComponentUtility.EnsureComponent<RobotBodyModel>(this);
            }
            _model.SetModel(_modelData);
        }
    }
}
