/*
 * Holds the stage shown in the stage detail panel and raises the change event each time a non-null
 * stage is set. A null stage is logged and the previous one is kept.
 */
using BridaFen.MVP.Common;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class StageDetailModel : MonoEventModel<StageDetailModel>
	{
		private GamerStage _stage;
		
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
	}
}
