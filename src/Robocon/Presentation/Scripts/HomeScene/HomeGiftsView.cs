/*
 * Fills the home gift list from the GamerGifts model with one instantiated GiftModel row per gift,
 * and rebuilds the whole list every time GiftService reports success. The first build waits for
 * the row prefab: Start begins the load only if the loader has not started yet, and
 * OnResourceLoaded builds the list once the prefab arrives. OnDestroy removes the success
 * subscription made in Awake, so the service stops calling into a destroyed view.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeGiftsView : MonoBehaviour {

        [SerializeField]
        private PrefabAutomaticInstantiator _loader = null;
        [SerializeField]
        private Button _claimAllButton = null;

        //========================================================================
        //   Inherit
        //========================================================================
        public void Awake() {
            Singleton<GiftService>.instance.SubscribePermanentOnSuccess(LoadAll);
        }
        public void OnDestroy() {
            Singleton<GiftService>.instance.UnsubscribePermanentOnSuccess(LoadAll);
        }
        
        private void Start() {
            // load
            if (_loader.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None) {
                _loader.Subscribe(OnResourceLoaded);
                _loader.Load();
            }
        }

        //========================================================================
        //   Subscribe
        //========================================================================
        private void OnResourceLoaded(Object prefab) {
            // A null prefab means the load failed, so the list stays unbuilt.
            if (prefab == null) {
                return;
            }
            LoadAll();
        }

        //========================================================================
        //   Functions
        //========================================================================
        private void LoadAll() {
            GamerGifts gifts = SuperNovaModelManager.Instance.Get<GamerGifts>();
            if(gifts == null) {
                return;
            }

            // Clearing first makes LoadAll a full rebuild, so repeated success events never
            // duplicate rows.
            _loader.ClearContent();
            foreach (var gift in gifts.Gifts.Values) {
                InstantiateGift(gift);
            }            
            if(_claimAllButton != null) {
                // The claim-all button is enabled only when at least one gift exists; with zero
                // gifts it is disabled.
                _claimAllButton.enabled = gifts.Gifts.Values.Count > 0;
            }
        }

        private void InstantiateGift(Gift gift) {
            GiftModel gm = _loader.InstantiateResource<GiftModel>(true);
            if (gm == null) {
                return;
            }
            gm.SetModel(gift);
            // Names each row by its gift id, for example "[GiftId: 42]", so rows can be told apart
            // in the hierarchy.
            gm.name = string.Format("[GiftId: {0}]", gift.Id);
        }

    }
}
