using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BridaFen.Supernova.Client {
    /// <summary>
    /// Fills an object from the JSON object a patch carries as its value, member by member through
    /// their JsonProperty names; members the JSON lacks keep their values.
    /// </summary>
    public static class UpdateHandler {
        public static void UpdateModel(object model, JObject json) {
            if (model == null || json == null) {
                return;
            }
            using (var reader = json.CreateReader()) {
                JsonSerializer.CreateDefault().Populate(reader, model);
            }
        }
    }
}
