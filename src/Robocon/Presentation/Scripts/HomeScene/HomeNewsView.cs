/*
 * Lists the active news from master data as one NewsModel row each, and rebuilds the list whenever
 * NewsService reports success. Start begins the row prefab load only if the loader is still in the
 * None state, and the first list is built when the prefab arrives. The success subscription is
 * held from Awake to OnDestroy.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeNewsView : MonoBehaviour {
        [SerializeField]
        private PrefabAutomaticInstantiator _loader = null;

        //========================================================================
        //   Inherit
        //========================================================================
        private void Awake() {
            Singleton<NewsService>.instance.SubscribePermanentOnSuccess(LoadAll);
        }

        private void OnDestroy() {
            Singleton<NewsService>.instance.UnsubscribePermanentOnSuccess(LoadAll);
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
            // A null prefab means the load failed, so nothing is built.
            if (prefab == null) {
                return;
            }
            LoadAll();
        }

        //========================================================================
        //   Functions
        //========================================================================
        private void LoadAll() {
            // Clearing before the loop makes LoadAll a full rebuild, so repeated success events
            // never leave duplicate rows.
            _loader.ClearContent();
            ThriftMasterData.MasterData master = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();

            foreach (var news in master.GetActiveNews(true)) {
                InstantiateNews(news);
            }
        }

        private void InstantiateNews(ThriftMasterData.News news) {
            NewsModel nm = _loader.InstantiateResource<NewsModel>(true);
            if(nm == null) {
                return;
            }
            nm.SetModel(news);
            // For example, news with Id 3 appears as "[NewsId: 3]" in the hierarchy.
            nm.name = string.Format("[NewsId: {0}]", news.Id);
        }
    }
}
