using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.Concurrency.Unity
{
    /// <summary>
    /// Runs coroutines as Unity coroutines of this component: the first step runs at once, the
    /// others once a frame. The callback gets the coroutine's exception, or null when it ends.
    /// </summary>
    public class UnityConcurrencyContext : MonoBehaviour, IConcurrencyContext
    {
        private bool _disposed;

        public string Name { get; set; }

        /// <summary>
        /// Once disposed, coroutines are refused; those running are stopped without their
        /// callbacks.
        /// </summary>
        public void StartCoroutine(IEnumerator coroutine, Action<Exception> callback = null)
        {
            if (_disposed || this == null)
                throw new ObjectDisposedException(Name);

            var decorated = new CoroutineDecorator(coroutine, (error, decoratedCoroutine) =>
            {
                if (callback != null)
                    callback(error);
            });
            base.StartCoroutine(decorated);
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            if (this != null)
            {
                StopAllCoroutines();
                Destroy(this);
            }
        }

        private void OnDestroy()
        {
            _disposed = true;
        }

        public override string ToString()
        {
            return string.Format("UnityConcurrencyContext({0})", Name);
        }
    }
}
