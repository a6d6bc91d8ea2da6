/*
 * Shows the gacha description in upper case, or a placeholder when it is null or empty.
 */
using System;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaDescriptionView : BaseGachaView<Text>
	{
		protected override void OnAllChecked(GachaModel model)
		{
			if (string.IsNullOrEmpty(model.Gacha.Description))
			{
				this._uiComponent.text = "[NO DESCRIPTION]";
				return;
			}
			this._uiComponent.text = model.Gacha.Description.ToUpper();
		}
	}
}
