/*
 * Base for server replies that may carry gamer sync data, which is merged into the single shared
 * GamerSync model rather than kept on the reply.
 */
using BridaFen.Supernova.Client;
using Newtonsoft.Json;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class SyncResponse : JsonPatchUpdatable
    {
        public GamerSync GamerSync
        {
            get
            {
                return SuperNovaModelManager.Instance.Get<GamerSync>();
            }
            // Merges the incoming value into the existing model through Sync, then stores the
            // result back, so any field the server left out keeps its earlier value.
            set
            {
                var gamerSyncData = SuperNovaModelManager.Instance.Get<GamerSync>();
                gamerSyncData.Sync(value);
                
                SuperNovaModelManager.Instance.Set<GamerSync>(gamerSyncData);
            }
        }   
    }
}
