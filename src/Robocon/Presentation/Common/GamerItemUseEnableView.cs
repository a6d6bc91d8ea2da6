/*
 * Makes a use button clickable only while the gamer holds at least one of the item. A blocking
 * panel is shown whenever the button is disabled, and this includes a model that fails its check.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GamerItemUseEnableView : BaseGamerItemView<Button>
	{
		[SerializeField]
		private GameObject _panel;

		protected override void OnAllChecked(GamerItemModel model)
		{
			if (model.Item.Quantity > 0)
			{
				this._uiComponent.interactable = true;
				if (this._panel != null)
				{
					this._panel.SetActive(false);
				}
			}
			else
			{
				this._uiComponent.interactable = false;
				if (this._panel != null)
				{
					this._panel.SetActive(true);
				}
			}
		}

		protected override void OnModelNotChecked(GamerItemModel model)
		{
			this._uiComponent.interactable = false;
			if (this._panel != null)
			{
				this._panel.SetActive(true);
			}
		}
	}
}
