using BridaFen.MVP.ResourceLoader.Messages;

namespace BridaFen.MVP.ResourceLoader
{
    /// <summary>
    /// Loads and unloads resources of one type by name, queued or at once.
    /// </summary>
    public interface ILoader
    {
        bool IsResourceLoaded(string name);
        UnityEngine.Object GetResource(string name);
        LoadResponse Load(ProcessRequest request);
        LoadResponse LoadNow(ProcessRequest request);
        UnloadResponse Unload(ProcessRequest request);
        UnloadResponse UnloadNow(ProcessRequest request);
    }
}
