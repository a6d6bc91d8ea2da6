/*
 * Shows the gacha's name in upper case, with a placeholder when the name is null or empty.
 */
using System;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaNameView : BaseGachaView<Text>
	{
		protected override void OnAllChecked(GachaModel model)
		{
			if (string.IsNullOrEmpty(model.Gacha.Name))
			{
				this._uiComponent.text = "[NO NAME]";
				return;
			}
			this._uiComponent.text = model.Gacha.Name.ToUpper();
		}
	}
}
