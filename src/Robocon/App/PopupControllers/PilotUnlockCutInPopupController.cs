/*
 * Shows a pilot cut-in by passing the request's Pilot to the view model, and does nothing when no
 * model is wired.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class PilotUnlockCutInPopupController : BasePopupController<Pilot>
	{
		[SerializeField] private PilotModel _model;

		public override void Initialize()
		{
			if (_model == null)
			{
				return;
			}

			_model.SetModel(_modelData);
		}
	}
}
