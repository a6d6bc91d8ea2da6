/*
 * Shows a cut-in for one player robot. Initialize passes the robot to the view model and does
 * nothing if either the robot data or the model is missing.
 */
using UnityEngine;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class OSVersionUpCutInPopupController : BasePopupController<GamerRobot>
    {
        [SerializeField] private GamerRobotModel _model;

        public override void Initialize()
        {
            if(_modelData == null)
            {
                return;
            }

            if(_model == null)
            {
                return;
            }

            _model.SetModel(_modelData);
        }
    }
}
