/*
 * Shows a player robot in detail by handing the request's GamerRobot straight to the serialized
 * view model.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class RobotDetailPopupController : BasePopupController<GamerRobot>
	{
		[SerializeField] private GamerRobotModel _model;

		public override void Initialize()
		{
			_model.SetModel(_modelData);
		}
	}
}
