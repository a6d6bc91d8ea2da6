/*
 * Shows a master-data pilot by passing the request's Pilot straight to the serialized pilot view
 * model.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class PilotDescriptionPopupController : BasePopupController<Pilot>
	{
		[SerializeField] private PilotModel _model;

		public override void Initialize()
		{
			_model.SetModel(_modelData);
		}
	}
}
