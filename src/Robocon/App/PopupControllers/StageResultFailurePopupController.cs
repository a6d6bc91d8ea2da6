/*
 * Shows the stage result after a lost battle, together with a random loading tip, and then walks
 * through follow-up steps one at a time: glitter sections, a level-up cut-in and a market-unlock
 * cut-in. Display is an iterator driven by hand. Initialize runs it to its first yield, and each
 * step's completion callback calls OnContinue to advance it once more. _done keeps the back button
 * from closing until the sequence ends, and closing tells StorySceneState that the battle
 * finished.
 */
using System.Collections;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class StageResultFailurePopupController : BasePopupController<BattleResult>
	{
		[SerializeField]
		private LoadingTipsModel _tipsModel;

		[SerializeField]
		private StageResultModel _model;

		[SerializeField]
		private StageResultGlitterController _sections;

		/// <summary>
		/// Set when Display runs to its end or when no result view exists; HandleBackButton closes
		/// only when it is true. It stays false when the data or its stage result is null, so the
		/// back button then does nothing.
		/// </summary>
		private bool _done;

		private IEnumerator _glitter;

		public override void Initialize()
		{
			if (_tipsModel != null)
			{
				LoadingTips tip = LoadingTips.GetRandomTip();
				_tipsModel.SetModel(tip);
			}

			if (_modelData == null)
			{
				return;
			}

			if (_modelData.stageResult == null)
			{
				return;
			}

			if (_model == null)
			{
				_done = true;
				return;
			}

			_model.SetModel(_modelData.stageResult);
			
			_glitter = Display();
			// No coroutine is started for Display. Only this call and the OnContinue callbacks
			// move it forward.
			_glitter.MoveNext();
		}

		private IEnumerator Display()
		{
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

		public override void Close()
		{
			Singleton<StorySceneState>.instance.OnBattleFinish();
			base.Close();
		}

		public void OnDamageDealtClicked()
		{
			PopupSystemController.instance.Push(new PopupRequestModel<System.Collections.Generic.List<IBattleParticipant>>("Popups/DamageDealtPopup", new System.Collections.Generic.List<IBattleParticipant>(_modelData.allRobots)));
		}

		public override void HandleBackButton(out bool handled)
		{
			handled = true;
			if (_done)
			{
				Close();
			}
		}
	}
}
