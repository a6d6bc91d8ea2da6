/*
 * Handles a raid (sweep) button press. It first works out how many runs to request. It then
 * checks, in order, the VIP sweep limit, the stage's star count, its clear limit and the player's
 * energy, and shows the popup for the first check that fails. When all checks pass, a daily-mode
 * stage must also accept the attempt before StageService.CampaignRaid is called. The result or the
 * error comes back as a popup, and on success the serialized _onResponse event fires afterwards.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using UnityEngine;
using UnityEngine.Events;


namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class RaidButtonController : MonoBehaviour
	{
		[SerializeField] private RaidButtonModel _raidButtonModel;
		[SerializeField] private UnityEvent _onResponse;
		
		public void AttemptRaid()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			int numberOfTimes = _raidButtonModel.RaidCount;
			
			// The maximum sweep button becomes "as many runs as energy allows" only when the VIP
			// sweep limit is 9999 and the stage costs energy. For example, 47 energy at cost 6
			// gives 47 / 6 = 7 runs by integer division. The zero-cost check keeps the division
			// from dividing by zero.
			if (numberOfTimes == (int)Const.Sweep.Sweep3 && _raidButtonModel.Stage.Stage.EnergyCost != 0 && gamer.VIP.GetSweepLimit() == 9999)
			{
				numberOfTimes = gamer.Stats.CalculatedCampaignEnergy / _raidButtonModel.Stage.Stage.EnergyCost;
			}
						
			var messageData = new MessagePopupRequestData(MessageType.Warning);
			// The checks run in this order, so a player short on both VIP level and energy sees
			// the VIP message only.
			if (numberOfTimes > gamer.VIP.GetSweepLimit())
			{
				messageData.Message = "You need a higher VIP Level to unlock this feature.";
				messageData.AddButton("GO TO STORE", _onBank);
				
				SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messageData));
			}
			else if(_raidButtonModel.Stage.Stars < Const.MIN_STAR_FOR_RAID)
			{	
				messageData.Message = $"You need to earn {Const.MIN_STAR_FOR_RAID} stars first.";
				SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messageData));
			}
			
			// ------- Clear Limit -------
			else if( _raidButtonModel.Stage.Stage.ClearLimit > 0 && gamer.GetCurrentStageClears(_raidButtonModel.Stage.Stage.Id) + numberOfTimes > _raidButtonModel.Stage.Stage.ClearLimit )
			{
				// Reached when the stage has a positive clear limit and this raid would pass it.
				// For example, limit 5 with 3 clears and 3 runs gives 6 > 5. A limit of 0 or less
				// skips this check.
				SingletonUnit<PopupSystemController>.instance
					.Push(
						new PopupRequestModel<ThriftMasterData.Stage>(
							"Popups/NoChancesLeftPopup",
							_raidButtonModel.Stage.Stage
						)
					);
			}
			// -- No energy left -- ------
			else if( numberOfTimes == 0 || gamer.Stats.CalculatedCampaignEnergy < _raidButtonModel.Stage.Stage.EnergyCost * numberOfTimes )
			{
				// Also reached when numberOfTimes is 0. That happens, for example, when energy is
				// below one run's cost in the maximum sweep case above.
				SingletonUnit<PopupSystemController>.instance
					.Push(
						new PopupRequestModel(
							"Popups/InsufficientEnergyPopup",
							BlockerType.None
						)
					);
			}
			else
			{
				var curStage = _raidButtonModel.Stage;
				var dailyMode = curStage.Stage.Mode;
				
				if( dailyMode != null )
				{
					var dailyState = gamer.GetDailyModeState( dailyMode.Id );
					// For daily-mode stages, AttemptRun can refuse the raid. In that case no
					// request is sent and no popup is pushed here.
					if( dailyState.AttemptRun( curStage.Stage ) == false ) return;
				}
				// Run Raid
				Singleton<StageService>.instance.CampaignRaid(
					_raidButtonModel.Stage.StageId,
					numberOfTimes,
					OnRaidSuccess,
					OnRaidError
				);
			}
		}

		private void _onBank()
		{
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel("Popups/ASCBankPopup", BlockerType.None));
		}
		
		private void OnRaidSuccess(RaidResult result)
		{
			SingletonUnit<PopupSystemController>.instance
					.Push(
						new
							PopupRequestModel<RaidResult>(
							"Popups/RaidResultPopup",
							result
						)
					);
			
			if (_onResponse == null) return;
			_onResponse.Invoke();
		}
		
		private void OnRaidError(int code, string error)
		{
			var messageData = new MessagePopupRequestData(MessageType.Error)
			{
				Message = string.Format("RAID ERROR: {0}", error)
			}
			;
			
			SingletonUnit<PopupSystemController>.instance.Push(
				new PopupRequestModel<MessagePopupRequestData>
				(
					"Popups/MessagePopup",
					messageData
				)
			);
		}
	}
}
