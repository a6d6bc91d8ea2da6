using BridaFen.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Shows the AI chip that AIButtonController (or LoadoutController, or AIDetailController) hands it,
	/// with how many the gamer holds; its views show the chip and its recipe. ChangeAIPopup, which
	/// LoadoutController pushes with a chip the gamer lacks, is one too.
	/// </summary>
	public class AIDetailPopupController : BasePopupController<AIChip>
	{
		[SerializeField] private AIModel _model;

		public override void Initialize()
		{
			_model.SetModel(_modelData, SuperNovaModelManager.Instance.Get<Gamer>());
		}
	}
}
