using BridaFen.MVP.Popups.Base;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Has no data; shown behind a blocker when the server answers that it is in maintenance.
	/// </summary>
	public class MaintenancePopupController : BasePopupController
	{
		public override void Initialize()
		{
		}
	}
}
