/*
 * Contract for a weighted cache keyed by TKey: resources are added with a weight defaulting to 1,
 * read through an out parameter, and freed by weight, optionally forced.
 */
using System;

namespace BridaFen.CacheModule
{
    public interface ICache<TKey, TResource>
    {
        int TotalWeight { get; }
        void Initialize(Action<TKey, TResource> returnAction = null);
        bool GetResource(TKey name, out TResource resource);
        void AddResource(TKey name, TResource resource, int weight = 1);
        bool TryRemoveResource(TResource resource);
        void RegisterResource(TResource resource);
        void UnregisterResource(TResource resource);
        void Free(int weight = 0, bool force = false);
    }
}
