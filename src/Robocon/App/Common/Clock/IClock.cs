using System;

namespace BridaFen.Robocon.App.Common.Clock
{
    /// <summary>
    /// A clock that ticks its subscribers with the current second, for countdowns.
    /// </summary>
    public interface IClock
    {
        void SubscribeToSeconds(Action<long> action);

        void UnsubscribeToSeconds(Action<long> action);
    }
}
