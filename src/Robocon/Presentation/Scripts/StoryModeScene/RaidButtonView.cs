/*
 * Writes a raid button's label. The maximum sweep count shows as "SWEEP MAX", and any other count
 * is placed into the serialized format string.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class RaidButtonView : SingleEventView<Text, RaidButtonModel> 
	{
		[SerializeField] private string _format;
		
		protected override void OnAllChecked(RaidButtonModel model)
		{
			if (model.RaidCount == (int)Const.Sweep.Sweep3)
			{
				_uiComponent.text = "SWEEP MAX";
			}
			else
			{
				_uiComponent.text = string.Format(_format, model.RaidCount);
			}
		}
	}
}
