/*
 * Fills the stage detail reward slots. Rewards go into the slots in order, non-repeatable rewards
 * are skipped once the stage is cleared, and every unused slot is hidden. For example, one-off A
 * plus B and C on a cleared stage put B and C in slots 0 and 1.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class StageDetailLootView : MonoEventView<StageDetailModel> {

		[SerializeField] private GameObject[] lootItems;

		protected override void OnModelUpdate(StageDetailModel model){

			Reward[] rewards = model.Stage.Stage.Rewards;
			CampaignProgress.StatusType status = model.Stage.Status;

			int rewardsLooted = 0;
			
			// i walks the rewards while rewardsLooted counts the filled slots, so later rewards
			// move up to close the gaps. The loop still stops when i reaches the slot count.
			for (int i = 0; i < rewards.Length && i < lootItems.Length; i++){

				if (i < rewards.Length){

					if( status == CampaignProgress.StatusType.Cleared && rewards[i].Repeat == false )
					{
						continue;
					}
					
					lootItems[rewardsLooted].SetActive(true);
					RewardModel reward = lootItems[rewardsLooted].GetComponent<RewardModel>();
					reward.SetModel( rewards[i] );
					rewardsLooted++;
				}
			}

			for (; rewardsLooted < lootItems.Length; ++rewardsLooted){
	
					lootItems[rewardsLooted].SetActive(false);
			}

		}
	}
}
