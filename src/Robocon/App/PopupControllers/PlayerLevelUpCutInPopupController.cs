/*
 * Shows a level-up cut-in from the current player state. The Gamer comes from the shared model
 * manager, not from request data, and is passed on only when a model is wired.
 */
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class PlayerLevelUpCutInPopupController : BasePopupController
	{
		[SerializeField] private LevelUpModel _model;

		public override void Initialize()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer> ();

			if (_model != null)
			{
				_model.SetModel (gamer);
			}
		}
	}
}
