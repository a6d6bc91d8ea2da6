/*
 * Shows one player robot by passing the request's GamerRobot to the serialized robot view model.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class RobotDescriptionPopupController : BasePopupController<GamerRobot>
	{
		[SerializeField] private GamerRobotModel _model;

		public override void Initialize()
		{
			this._model.SetModel(this._modelData);
		}
		}
}
