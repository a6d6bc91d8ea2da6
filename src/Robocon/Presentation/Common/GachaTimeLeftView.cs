/*
 * Shows the time left on a gacha, passing days, hours, minutes and seconds as format arguments 0
 * to 3. The whole text object is hidden when EndAt is zero or less.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaTimeLeftView : BaseGachaView<Text>
	{
		[SerializeField]
		private string _format;

		protected override void OnAllChecked(GachaModel model)
		{
			if (model.Gacha.EndAt <= 0)
			{
				this._uiComponent.gameObject.SetActive(false);
				return;
			}
			this._uiComponent.gameObject.SetActive(true);
			TimeSpan endAtTime = model.Gacha.EndAtTime;
			this._uiComponent.text = string.Format(this._format, new object[]
			{
				endAtTime.Days,
				endAtTime.Hours,
				endAtTime.Minutes,
				endAtTime.Seconds
			});
		}
	}
}
