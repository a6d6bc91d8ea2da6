/*
 * Sends the player from an item collect row to the source it stands for: a story stage, a store or
 * a gacha, depending on which serialized model holds a value. The stage and store routes close all
 * popups before pushing their scene. The gacha route pushes its scene and leaves the popups open.
 */
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Common.Singleton;
using ThriftMasterData;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.Presentation.StoryMode;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Popups;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup
{
    public class ItemCollectController : MonoBehaviour
    {
        [SerializeField]
        private StageModel _stageModel;
        [SerializeField]
        private ServerGachaModel _gachaModel;
        [SerializeField]
        private StoreModel _storeModel;

        public void OnAction()
        {
            // The three checks are separate ifs, not else branches, so each model with a value
            // pushes its own scene request.
            if (this._stageModel.Stage != null)
            {
                // popupを全て閉じる 
                SingletonUnit<PopupSystemController>.instance.Clear();
                // message
                var dataModel = new StoryModeSceneDataModel(this._stageModel.Stage);

                //　ストーリーシーンへ移動する
                SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<StoryModeSceneDataModel>("StoryModeScene", dataModel));
            }

            if (this._storeModel.Store != null)
            {
                // popupを全て閉じる 
                SingletonUnit<PopupSystemController>.instance.Clear();
                //　ストアシーンへ移動
                SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<Store>("StoreScene", this._storeModel.Store));
            }

            if (this._gachaModel.Gacha != null)
            {
                //　ガチャスシーンへ移動
                SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<ServerGacha>("GachaScene", this._gachaModel.Gacha));
            }
        }
    }
}
