/*
 * Kinds of resource: none, unknown, prefab or scene.
 */
namespace BridaFen.MVP.ResourceLoader.Messages
{
    public enum ResourceType
    {
        None,
        Unknown,
        Prefab,
        Scene
    }
}
