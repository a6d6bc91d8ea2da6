using BridaFen.MVP.Popups.Base;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Has no data; shown by NetworkSpinnerService while a server call runs and closed by it.
	/// </summary>
	public class NetworkSpinnerPopupController : BasePopupController
	{
		public override void Initialize()
		{
		}
	}
}
