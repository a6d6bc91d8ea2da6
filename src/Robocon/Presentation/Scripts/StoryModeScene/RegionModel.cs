/*
 * Model for one story-map region, identified by the serialized _regionId. Awake loads the region
 * from the shared CampaignProgress and raises the change event. Unlocked and Cleared are not
 * cached: each read asks CampaignProgress for the region's status again, so they follow progress
 * without a new event.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class RegionModel : MonoEventModel<RegionModel>
	{
		private GamerRegion _region;
		
		private bool _unlocked;

		[SerializeField] private int _regionId;

		private void Awake()
		{
			var campaignProgress = SuperNovaModelManager.Instance.Get<CampaignProgress>();
			Region = campaignProgress.GetRegion(_regionId);
		}
		
		public override bool IsEmpty
		{
			get { return _region == null; }
		}
		
		public GamerRegion Region
		{
			private set
			{
				_region = value;
				RaiseEvent(this);
			}
			
			get { return _region; }
		}

		public bool Unlocked
		{	
			get	
			{
				var campaignProgress = SuperNovaModelManager.Instance.Get<CampaignProgress>();
				CampaignProgress.StatusType status = campaignProgress.CalculateRegionStatus(_regionId);
				
				// Any status other than Locked counts as unlocked, including Cleared.
				return !(status == CampaignProgress.StatusType.Locked);
			}	
		}

		public bool Cleared
		{
			get
			{
				var campaignProgress = SuperNovaModelManager.Instance.Get<CampaignProgress>();
				CampaignProgress.StatusType status = campaignProgress.CalculateRegionStatus(_regionId);
				
				return status == CampaignProgress.StatusType.Cleared;
			}
		}
	}
}
