/*
 * Shows a region's lock state. It fills the upper-cased unlock-level text and shows the locked
 * panel while the region is locked. The level panel shows only while the player's level is below
 * the unlock level; for example, level 9 against 10 shows it and level 10 hides it.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class RegionView : MonoEventView<RegionModel>
	{
		[SerializeField] private GameObject _lockedPanel;
		[SerializeField] private GameObject _levelPanel;

		[SerializeField] private string _levelFormat;
		[SerializeField] private Text _levelText;
	
		protected override void OnModelUpdate(RegionModel model)
		{
			
			_levelText.text = string.Format(_levelFormat, model.Region.Region.UnlockLevel).ToUpper();
			
			_lockedPanel.SetActive(!model.Unlocked);
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
				
			if (gamer.CurrentLevel >= model.Region.Region.UnlockLevel)
			{
				_levelPanel.SetActive( false );
			}
			else
			{
				_levelPanel.SetActive( true );
			}
		}
	}
}
