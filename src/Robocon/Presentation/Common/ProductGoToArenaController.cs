/*
 * Pushes the arena mode scene onto the scene stack and then clears the open popups. This happens
 * only when the bound go-to entry points at the arena and the arena model is present and unlocked.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Presentation.Scripts.PlayModeScene;

namespace BridaFen.Robocon.Presentation.Common {
    	public class ProductGoToArenaController : MonoEventController<ProductGoToModel, ArenaModel> {
		
		public void GoToArena() {
			// Each guard returns silently, so a tap on an empty, non-arena or locked entry does
			// nothing.
			if (_model == null || _model.IsEmpty) {
				return;
			}

			if (_model.ProductGoTo.DestType != (int) Robocon.Domain.Model.Const.ProductGoToDestType.Arena ) {
				return;
			}

			if (_model2 == null || _model2.IsEmpty || _model2.IsLocked) {
				return;
			}

			SceneRequestModel<ArenaModeSceneState> requestModel =
				new SceneRequestModel<ArenaModeSceneState>("ArenaModeScene", SceneRequestType.Push, ArenaModeSceneState.DEFAULT);
			SingletonUnit<SceneSystemController>.instance.Push(requestModel);
			// 모든 팝업을 제거한다.
			SingletonUnit<PopupSystemController>.instance.Clear();
		}
	}
}
