using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Shows the craft in progress that AIButtonController hands it; its views count down to its end.
	/// </summary>
	public class AIBuildDetailPopupController : BasePopupController<GamerAICraft>
	{
		[SerializeField] private GamerAICraftModel _model;

		public override void Initialize()
		{
			_model.SetModel(_modelData);
		}
	}
}
