/*
 * Shows an arena battle result, queues follow-up cut-ins, then leads back to the arena scene.
 * Initialize copies the battle outcome into the arena response and hands it to the result model.
 * It then pushes cut-ins for level-up, win streak, a victory's event points and any EP rewards, in
 * that order; the last two receive the filled result model. Next, and also the back button,
 * replace the scene stack with the arena scene in a state that depends on victory.
 */
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using BridaFen.MVP.Popups.Messages;
using System.Linq;
using BridaFen.Robocon.App.SceneController;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class PVPResultVictoryPopupController : BasePopupController<BattleResult>
    {
        [SerializeField] private ArenaResultModel _model;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                return;
            }

            // Any missing piece leaves the popup unfilled, with no error.
            if (_modelData.arenaResult == null)
            {
                return;
            }

            if (_model == null)
            {
                return;
            }

            // The outcome is copied before SetModel, so the response handed to the model already
            // carries it in this field.
            _modelData.arenaResult.Outcome = _modelData.type;
            _model.SetModel(_modelData.arenaResult);

            ArenaBattleEndResponse response = _modelData.arenaResult;

            if (response.isLevelUp)
            {
                SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel("Popups/PlayerLevelUpCutIn"));
            }

			if (response.WinStreak > 0) {
				SingletonUnit<PopupSystemController>.instance.Push (new PopupRequestModel("Popups/ArenaResultCutIn"));
			}

			if (_modelData.type == BattleResultType.Victory) {
				SingletonUnit<PopupSystemController>.instance.Push (new PopupRequestModel<ArenaResultModel> ("Popups/EventPointGetCutIn", _model));
			}

			if ((response.EPRewards != null) && (response.EPRewards.Length > 0)) {
				SingletonUnit<PopupSystemController>.instance.Push (new PopupRequestModel<ArenaResultModel> ("Popups/EpRewardCutIn", _model));
			}
        }

        public void OnDamageDealtClicked()
        {
            SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<List<IBattleParticipant>>("Popups/DamageDealtPopup", _modelData.allRobots.ToList<IBattleParticipant>()));
        }

        public void OnNextClicked()
        {
            if (_modelData.type == BattleResultType.Victory)
            {
				var state = ArenaModeSceneState.OPPONENT;
                SingletonUnit<BridaFen.MVP.Scenes.SceneSystemController>.instance.Push(new BridaFen.MVP.Scenes.Messages.SceneRequestModel<ArenaModeSceneState>("ArenaModeScene", BridaFen.MVP.Scenes.Messages.SceneRequestType.PushAndClearStack, state));
            }
            else
            {
                // Only a non-victory clears the saved arena scene state and returns to DEFAULT; a
                // victory goes straight to the OPPONENT state.
                App.Common.ArenaSceneState.instance.Clear();
				var state = ArenaModeSceneState.DEFAULT;
                SingletonUnit<BridaFen.MVP.Scenes.SceneSystemController>.instance.Push(new BridaFen.MVP.Scenes.Messages.SceneRequestModel<ArenaModeSceneState>("ArenaModeScene", BridaFen.MVP.Scenes.Messages.SceneRequestType.PushAndClearStack, state));
            }
            this.Close();
        }

        public override void HandleBackButton(out bool handled)
        {
            // Back is always consumed and acts like Next.
            handled = true;
            OnNextClicked();
        }
    }
}
