/*
 * Draws one stage icon from its StageButtonModel and forwards taps to the parent Map. Each update
 * sets the button's interactability from the unlocked state. When a star panel exists, it is shown
 * only for unlocked stages and lights the earned stars. Daily-mode stages also get a locked panel
 * whose text names the required level.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class StageButtonView : MonoEventView<StageButtonModel>
	{
		[SerializeField] private GameObject _StageButton;
		[SerializeField] private GameObject[] _stars;
		[SerializeField] private GameObject _starPanel;
		[SerializeField] private GameObject _glow;
		[SerializeField] private GameObject _lockedPanel;
		
		private Map map;

		protected override void Awake()
		{
			base.Awake();
			// The Map is looked up once here, so the button must already sit under a Map when it
			// wakes.
			map = gameObject.GetComponentInParent<Map>();
			Button buttonComponent = gameObject.GetComponent<Button>();
			buttonComponent.onClick.AddListener(()=>OnClick());
		}

		private void OnClick()
		{
			map.OnIconTap(_model.Stage);
		}
		
		protected override void OnModelUpdate(StageButtonModel model)
		{
			_StageButton.GetComponent<Button>().interactable = model.Unlocked;

			if (_starPanel == null)
			{
				return;
			}

			_starPanel.SetActive(model.Unlocked);

			int i = 0;
			int starNum = model.Stage.Stars;
			// One index runs across both loops. For example, 2 stars lights slots 0 and 1 and
			// clears slot 2. _stars needs at least three entries, and Stars must be at most three.
			for (; i < starNum; ++i)
			{
				if (_stars[i] != null)
				{
					_stars[i].SetActive(true);
				}
			}
			for (; i < 3; ++i)
			{
				if (_stars[i] != null)
				{
					_stars[i].SetActive(false);
				}
			}
			
			
			var dailyMode = model.Stage.Stage.Mode;
			if (dailyMode != null)
			{
				// Only daily-mode stages touch the locked panel, so other stages can leave it
				// unassigned.
				Button _lockedPanelButton = _lockedPanel.GetComponentInParent<Button>();
				_lockedPanelButton.interactable = model.Unlocked;      
				_lockedPanel.SetActive(!model.Unlocked);
				
				if( !model.Unlocked )
				{
					var lockedText = _lockedPanel.GetComponentInChildren<Text>();
					lockedText.text = string.Format("LVL {0} Required", model.Stage.Stage.UnlockLevel);
				}
			}
		}
	}
}
