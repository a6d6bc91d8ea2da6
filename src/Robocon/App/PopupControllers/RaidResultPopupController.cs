/*
 * Turns a raid result into a stage result response, displays it, and queues level-up and
 * market-unlock cut-ins. Closing depends on the rewards view: the model reports through
 * RewardDrawn when the rewards have been drawn, and until then Close only skips the view's delay.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using System.Linq;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.MVP.Popups;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class RaidResultPopupController : BasePopupController<RaidResult>
	{
		[SerializeField] private StageResultModel _model;
		[SerializeField] private StageResultConcurrentDrawGlitterController _glitter;

		private bool _rewardsReady = false;

		public override void Initialize()
		{
			if (_modelData == null)
			{
				return;
			}

			if (_model == null)
			{
				return;
			}

			StageResultResponse response = new StageResultResponse ();
			response.Gold = _modelData.Gold;
			response.Xp = _modelData.Xp;
			response.isLevelUp = _modelData.isLevelUp;
			// Loot entries follow the regular rewards in one array; for example, 2 rewards and 1
			// loot give 3 entries in that order.
			response.Rewards = _modelData.Rewards.Concat (_modelData.Loot).ToArray ();
			response.SecretStores = _modelData.SecretStores;

			_model.SetModel (response);
			_model.SubscribeViewDraw (RewardDrawn);

			if (_glitter)
				StartCoroutine (_glitter.Go ());
	
			if (response.isLevelUp)
			{
				SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<StageResultResponse>("Popups/PlayerLevelUpCutIn", response));
			}

			if (response.SecretStores != null && response.SecretStores.Length > 0)
			{
				SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<int[]>("Popups/UnlockMarketCutIn", response.SecretStores));
			}
		}

		private void RewardDrawn()
		{
			this._rewardsReady = true;
		}

        public override void Close()
        {
            StageResultRewardsView view = GetComponentInChildren<StageResultRewardsView>();
            view.SkipDelay();

            // Until the drawn flag is set, this call only hurries the view and the popup stays
            // open, so a second Close is needed.
            if (this._rewardsReady)
            {
                base.Close();
            }
        }
	}
}
