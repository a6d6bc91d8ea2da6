/*
 * Shows one of the player's pilots by handing the request's GamerPilot directly to the serialized
 * view model.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class PilotDetailsPopupController : BasePopupController<GamerPilot>
	{
		[SerializeField] private GamerPilotModel _model;

		public override void Initialize()
		{
			_model.SetModel(_modelData);
		}
	}
}
