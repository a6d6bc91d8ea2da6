/*
 * Model for one stage button. Awake loads the player's stage for the serialized _stageId from
 * CampaignProgress and raises the change event. A stage counts as unlocked when it was found and
 * its status is anything other than Locked, so a missing stage reads as locked.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Networking.Responses;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class StageButtonModel : MonoEventModel<StageButtonModel>
	{
		private GamerStage _stage;
		[SerializeField] private int _stageId;

		private void Awake()
		{       
			var campaignProgress = SuperNovaModelManager.Instance.Get<CampaignProgress>();
			Stage = campaignProgress.GetGamerStage(_stageId);
		}
		
		public override bool IsEmpty
		{
			get { return _stage == null; }
		}
		
		public GamerStage Stage
		{
			// The setter is private and only Awake calls it, so later progress changes do not
			// reach this model.
			private set
			{
				_stage = value;
				
				RaiseEvent(this);
			}
			
			get { return _stage; }
		}
		
		public bool Unlocked
		{
			get
			{
				bool isUnlocked = false;
				
				if( _stage != null && _stage.Status != CampaignProgress.StatusType.Locked )
				{
					isUnlocked = true;
				}

				return isUnlocked;
			}
		}
	}
}
