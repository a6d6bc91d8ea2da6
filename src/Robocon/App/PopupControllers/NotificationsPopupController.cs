using BridaFen.MVP.Popups.Base;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Has no data; opened by NotificationPopupTrigger. Its list (NotificationListController) makes
	/// a row for each registered notification, whose toggle turns it on or off.
	/// </summary>
	public class NotificationsPopupController : BasePopupController
	{
		public override void Initialize()
		{
		}
	}
}
