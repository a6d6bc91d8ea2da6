/*
 * Draws a world model: the unlock level through the configured format in upper case, the locked
 * panel when the model is not Unlocked, and a level panel.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class WorldView : MonoEventView<WorldModel>
	{
		[SerializeField]
		private GameObject _lockedPanel;

		[SerializeField]
		private GameObject _levelPanel;

		[SerializeField]
		private string _levelFormat;

		[SerializeField]
		private Text _levelText;

		protected override void OnModelUpdate(WorldModel model)
		{
			_levelText.text = string.Format(_levelFormat, model.World.World.UnlockLevel).ToUpper();
			
			_lockedPanel.SetActive(!model.Unlocked);

			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

			// The level panel shows only below the unlock level: with UnlockLevel 10, level 8
			// shows it and level 10 hides it.
			if (gamer.CurrentLevel >= model.World.World.UnlockLevel)
			{
				_levelPanel.SetActive(false);
			}
			else
			{
				_levelPanel.SetActive(true);		
			}
		}
	}
}
