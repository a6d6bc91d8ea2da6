/*
 * Opens a popup for an AI slot when it is activated. OnAction checks the serialized AI model
 * first. Only if that model is missing or empty does it fall back to the AI chip module model.
 * Whichever applies pushes one request onto the popup system; with neither set, the call does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Thrift.Protocol;
using ThriftMasterData;

using Services = BridaFen.Robocon.Services;
using Common = BridaFen.Common;
using MVP = BridaFen.MVP;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Presentation.Common.AIPopup
{
    public class AIDetailController : MonoBehaviour
    {
        [SerializeField]
        AIModel _aiModel;
        [SerializeField]
        AIChipModuleModel _aiChipModuleModel;

        public void OnAction()
        {
            if (this._aiModel != null && !this._aiModel.IsEmpty)
            {
                // A craftable AI opens the detail popup typed as AIChip. Otherwise the same master
                // data goes to the item collect popup as a plain TBase, which lists where the AI
                // can be obtained.
                if (this._aiModel.IsCraftable())
                {
                    SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<AIChip>("Popups/AIDetailPopup", this._aiModel.AIMasterModel));
                }
                else
                {
                    SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<TBase>("Popups/ItemCollectPopup", this._aiModel.AIMasterModel));
                }

                return;
            }

            if (this._aiChipModuleModel != null && !this._aiChipModuleModel.IsEmpty)
            {
                SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<TBase>("Popups/ItemCollectPopup", this._aiChipModuleModel.AIChipModule));
                return;
            }
        }
    }
}
