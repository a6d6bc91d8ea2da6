using System.Collections.Generic;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Responses;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Lists the gamer's stores, in banner display order, each through the ServerStoreModel of its
    /// banner prefab.
    /// </summary>
    public class StoreBannerInstantiator : BaseBannerInstantiator
    {
        protected override void Request()
        {
            Singleton<StoreService>.instance.GetAvailableStores(OnServerResponse, OnServerError);
        }

        private void OnServerResponse(StoresResponse response)
        {
            if (!BeginResponse() || response.Stores == null)
            {
                return;
            }

            // Sorted on a copy, so the response keeps the server's order.
            var stores = new List<ServerStore>(response.Stores);
            stores.Sort(ServerStore.CompareStoresByDisplayOrder);

            foreach (var serverStore in stores)
            {
                if (serverStore == null)
                {
                    continue;
                }

                // A secret store is listed only once it is unlocked.
                if (serverStore.IsSecret && serverStore.IsLocked)
                {
                    continue;
                }

                // Entries with no store or no banner in master data are logged and skipped so the
                // rest still show.
                var store = serverStore.Store;
                if (store == null)
                {
                    Debug.LogErrorFormat("No Store for ID[{0}]", serverStore.ID);
                    continue;
                }
                if (store.Banner == null)
                {
                    Debug.LogErrorFormat("No Banner for Store ID[{0}]", store.BannerId);
                    continue;
                }

                // A prefab without a ServerStoreModel below it is shown unbound.
                var model = InstantiateBanner<ServerStoreModel>(store.Banner);
                if (model != null)
                {
                    model.SetModel(serverStore);
                }
            }
        }

        private void OnServerError(int errorCode, string error)
        {
            LogServerError("Store List", errorCode, error);
        }
    }
}
