/*
 * Named, disposable context that runs coroutines, with an optional nullable callback receiving an
 * Exception.
 */
using System;
using System.Collections;
using JetBrains.Annotations;

namespace BridaFen.Concurrency
{
    public interface IConcurrencyContext : IDisposable
    {
        string Name { get; }
        void StartCoroutine(IEnumerator coroutine, [CanBeNull] Action<Exception> callback = null);
    }
}
