/*
 * Wraps one store entry from a server reply, holding its id and locked and secret flags. The
 * matching master-data store is looked up on demand, and a static comparison sorts entries by
 * their banners' display order.
 */
using Newtonsoft.Json;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class ServerStore
    {
        [JsonProperty("id")]
        public int ID { get; set; }

        [JsonProperty("locked")]
        public bool IsLocked { get; set; }

        [JsonProperty("secret")]
        public bool IsSecret { get; set; }

        public Store Store
        {
            get
            {
                // Master data is fetched on every access rather than cached, and an id with no
                // store entry yields null instead of throwing.
                MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
                if (!masterData.Store.ContainsKey(ID))
                    return null;
                return masterData.Store[ID];
            }
        }

        /// <summary>
        /// Null entries sort before everything, then entries whose id has no master-data store, and
        /// banners are compared only when both stores resolve; e.g. (null, A) gives -1, and (A with
        /// no store, B with one) also gives -1.
        /// </summary>
        public static int CompareStoresByDisplayOrder(ServerStore first, ServerStore second)
        {
            if (first == null && second == null)
            {
                return 0;
            }
            if (first == null)
            {
                return -1;
            }
            if (second == null)
            {
                return 1;
            }
            if (first.Store == null && second.Store == null)
            {
                return 0;
            }
            if (first.Store == null)
            {
                return -1;
            }
            if (second.Store == null)
            {
                return 1;
            }
            return first.Store.Banner.CompareByDisplayOrder(second.Store.Banner);
        }
    }
}
