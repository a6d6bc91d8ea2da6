using System;

namespace BridaFen.MVP.Common
{
    /// <summary>
    /// A model that calls its listeners with itself whenever it changes.
    /// </summary>
    public interface IEventModel<T>
    {
        void Subscribe(Action<T> action);

        void Unsubscribe(Action<T> action);
    }
}
