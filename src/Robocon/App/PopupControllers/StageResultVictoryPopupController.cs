/*
 * Shows the stage result after a won battle and steps through the same follow-ups as the failure
 * screen. Each step is resumed by OnContinue advancing the Display iterator. Before the first
 * step, it sets the play-again button from StorySceneState's post-battle action. Next, and back
 * once _done is set, report the finished battle to StorySceneState and close. PlayAgain instead
 * pops scenes back to the story mode scene.
 */
using System.Collections;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class StageResultVictoryPopupController : BasePopupController<BattleResult>
	{
		[SerializeField]
		private StageResultModel _model;

		[SerializeField]
		private GameObject _playAgainButton;

		[SerializeField]
		private StageResultGlitterController _sections;

		[SerializeField]
		private GameObject _victoryPanel;

		private bool _done;

		private IEnumerator _glitter;

		public override void Initialize()
		{
			// Every early return below sets _done to true, so the back button can still leave the
			// screen when there is nothing to show.
			_done = false;

			if (_modelData == null)
			{
				_done = true;
				return;
			}
			
			if (_modelData.stageResult == null)
			{
				_done = true;
				return;
			}

			if (_model == null)
			{
				_done = true;
				return;
			}

			_model.SetModel(_modelData.stageResult);
			
			_glitter = Display();
			_glitter.MoveNext();

		}

		private IEnumerator Display()
		{
			// This runs before the first yield, so the button is set during Initialize. Actions
			// other than these two leave the button as it is.
			switch (Singleton<StorySceneState>.instance.PostBattleAction)
			{
				case StorySceneState.PostBattle.DailyMode:
					var mode = Singleton<StorySceneState>.instance.CurrentMode.Mode;
					// In daily mode the button shows only when the mode's cooldown is zero or
					// below. For example, 0 shows it and 30 hides it.
					_playAgainButton.SetActive(mode.CoolDownTime <= 0);
					break;

				case StorySceneState.PostBattle.Survival:
					_playAgainButton.SetActive(false);
					break;
			}

			if (_sections != null)
			{
				_sections.done += OnContinue;
				StartCoroutine(_sections.Go());
				yield return true;
			}

			StageResultResponse result = _modelData.stageResult;
			if (result.isLevelUp)
			{
				PopupSystemController.instance.Push(new PopupRequestModel("Popups/PlayerLevelUpCutIn", OnContinue));
				yield return true;
			}

			if (result.SecretStores != null && result.SecretStores.Length > 0)
			{
				PopupSystemController.instance.Push(new PopupRequestModel<int[]>("Popups/UnlockMarketCutIn", result.SecretStores, OnContinue));
				yield return true;
			}

			_done = true;
		}

		private void OnContinue()
		{
			_glitter.MoveNext();
		}

		public void OnDamageDealtClicked()
		{
			PopupSystemController.instance.Push(new PopupRequestModel<System.Collections.Generic.List<IBattleParticipant>>("Popups/DamageDealtPopup", new System.Collections.Generic.List<IBattleParticipant>(_modelData.allRobots)));
		}

		public void OnNextClicked()
		{
			Singleton<StorySceneState>.instance.OnBattleFinish();
			Close();
		}

		public void PlayAgain()
		{
			SceneSystemController.instance.PopUntil("StoryModeScene");
			Close();
		}

		public override void HandleBackButton(out bool handled)
		{
			handled = true;
			if (_done)
			{
				OnNextClicked();
			}
		}
	}
}
