/*
 * Lists the battle history passed in as the scene model, newest entry first, but only while a
 * current event is open. If there is no current event, or it is closing, the scene shows a popup
 * whose button goes back to the home scene, and it builds no list. Otherwise it sorts the entries,
 * creates one row per entry from a prefab and fills each row. After that it stores the server time
 * in a player preference.
 */
using System;
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Supernova.Client;
using UnityEngine;

namespace BridaFen.Robocon.App.SceneController
{
    public class BattleHistorySceneController : SceneWithHudController<History>
    {
        [SerializeField] private PrefabInstantiator _loader;

        public override void Initialize()
        {
            base.Initialize();
            var masterData = (SuperNovaModelManager.Instance!.Get<ThriftMasterData.MasterData>());
            var mEvent = masterData.GetCurrentEvent();
            if (mEvent == null || mEvent.State == EventState.CLOSING)
            {
                var data = new MessagePopupRequestData(MessageType.Warning);
                data.Message =
                    "The current event has ended.";
                data.AddButton("GO TO HOME", () =>
                {
                    SceneSystemController.instance.Push(new SceneRequestModel("HomeScene", SceneRequestType.PopUntil));
                });
                PopupSystemController.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data));
                return;
            }

            // Comparing b to a sorts by battle time, newest first, and reorders the model's own
            // list: times 100, 300 and 200 become 300, 200 and 100.
            _modelData.BattleHistory.Sort((BattleHistory a, BattleHistory b) => { return b.BattleTime.CompareTo(a.BattleTime); });

            for (int i = 0; i < _modelData.BattleHistory.Count; i++)
            {
                GameObject objectClone = _loader.InstantiateResource();
                // Rows that fail to instantiate, or that lack a BattleHistoryModel, are skipped
                // while the loop continues with the rest.
                if (objectClone == null)
                {
                    continue;
                }

                BattleHistoryModel history = objectClone.GetComponent<BattleHistoryModel>();
                if (history != null)
                {
                    history.SetModel(_modelData.BattleHistory[i]);
                }
            }
            
            // The current server Unix time is stored as a string; the early return above means
            // this runs only on the open-event path.
            PlayerPrefs.SetString("pref_battleHistory", ServerTime.CurrentServerUnixTime.ToString());
        }

        public void OnBack()
        {
            SceneSystemController.instance.Pop();
        }
    }
}
