/*
 * Shows one store given as scene data, with its model and the items fetched from StoreService, one
 * row each. Reload redoes both steps. It is reached from gamer changes, from the refresh popup,
 * and from UpdateSceneIf, which schedules a Reload when the store's restock countdown runs out.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes.Base;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using BridaFen.Supernova.Client;
using UnityEngine;
using BridaFen.Robocon.App.Audio;
using System;

namespace BridaFen.Robocon.App.SceneController
{
    public class StoreDetailSceneController : BaseSceneController<ThriftMasterData.Store> {

        [SerializeField]
        private StoreModel _store;
        [SerializeField]
        private PrefabInstantiator _items;

        public void GamerHasChanged() {
            this.Reload();
        }

        public override void Initialize() {
            if (this._modelData == null) {
                return;
            }
            if (this._store == null) {
                this._store = this.FindComponentBottom<StoreModel>(true);
                if (this._store == null) {
                    Debug.LogError("Could not find Store Model");
                    return;
                }
            }

            this._store.SetModel(this._modelData);
            this.LoadItems();
            // Records, per store id, the server time at which the player last opened this store.
            PlayerPrefs.SetString("pref_storelastchecked-" + this._modelData.Id, ServerTime.CurrentServerUnixTime.ToString());
        }


        private DateTime _lastRefresh;
        public void UpdateSceneIf() {
            if (this._store == null) {
                return;
            }
            if (this._store.Store == null) {
                return;
            }

            // The countdown is rounded to whole seconds, so 0.4 s left already counts as due,
            // while 0.6 s rounds to 1 and does not.
            if (Math.Round(this._store.Store.NextRefreshETA.TotalSeconds) <= 0) {
                // _lastRefresh starts at DateTime.MinValue, so the first due check passes. Each
                // pass pushes it one minute ahead, which limits scheduled Reloads to one per
                // minute.
                if (_lastRefresh < DateTime.Now) {
                    _lastRefresh = DateTime.Now.AddMinutes (1);
                    // Unity's Invoke calls Reload by name after one second.
                    this.Invoke ("Reload", 1f);
                }
            }
        }

        public override void Reload() {
            this._store.SetModel(this._modelData);
            this.LoadItems();
        }

        /// <summary>
        /// Lists the items that the server stocks in the store, a row each.
        /// </summary>
        private void LoadItems() {
            Singleton<StoreService>.instance.GetStoreItems(this._modelData.Id, response => {
                // Old rows are cleared inside the callback, so the list is replaced only once the
                // response arrives.
                this._items.ClearContent();
                foreach (var item in response.Items) {
                    this._items.InstantiateResource<StoreItemResponseModel>().SetModel(item);
                }
            });
        }

        /// <summary>
        /// The refresh button: asks to pay for new stock; the items are listed again once it closes.
        /// </summary>
        public void OnRefresh() {
            PopupSystemController.instance.Push(new PopupRequestModel<ThriftMasterData.Store>("Popups/StoreRefreshPurchaseConfirmationPopup", this._modelData, this.Reload));
        }
    }
}
