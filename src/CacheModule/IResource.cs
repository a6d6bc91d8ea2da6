/*
 * Disposable resource contract with a name and dependencies of its own type, bound to itself
 * through TResource.
 */
using System;
using System.Collections.Generic;

namespace BridaFen.CacheModule
{
    public interface IResource<out TResource> : IDisposable
        where TResource : IResource<TResource>
    {
        string Name { get; }
        IEnumerable<TResource> Dependencies { get; }
    }
}
