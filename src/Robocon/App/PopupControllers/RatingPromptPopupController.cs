using BridaFen.MVP.Popups.Base;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Has no data; pushed by the rating prompt triggers. Its title and text controllers fill its
	/// texts, and its tracker keeps a "don't ask again" answer.
	/// </summary>
	public class RatingPromptPopupController : BasePopupController
	{
		public override void Initialize()
		{
		}
	}
}
