/*
 * Holds the stage and run count behind one raid button and raises the change event whenever either
 * is set. A null stage is logged and ignored. Setting the count hides the button for a daily-mode
 * stage that has a cooldown, unless the count is 1.
 */
using BridaFen.MVP.Common;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class RaidButtonModel : MonoEventModel<RaidButtonModel>
	{
		private GamerStage _stage;
		
		private int _raidCount = 1;
		
		public override bool IsEmpty
		{
			get { return _stage == null; }
		}
		
		public GamerStage Stage
		{
			set
			{
				if (value != null)
				{
					_stage = value;
					
					RaiseEvent(this);
				}
				else
				{
					Debug.LogError("StageDetailModel called to set a NULL Model.");
				}
			}
			
			get { return _stage; }
		}

		public int RaidCount
		{
			get { return _raidCount; } 
			set
			{
				_raidCount = value;
					
				// Reads _stage, so Stage must be set before RaidCount.
				var dailyMode = _stage.Stage.Mode;
				bool state = dailyMode == null || dailyMode.CoolDownTime == 0 || value == 1;
				gameObject.SetActive( state );
					
				RaiseEvent(this);
			}
		}
	}
}
