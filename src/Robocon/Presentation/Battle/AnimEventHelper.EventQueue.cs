using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public partial class AnimEventHelper
    {
        /// <summary>
        /// キューに積まれたイベントを処理する: each queued event ends every wait for its name, whose
        /// callbacks get true, in the order the waits were made. An event nobody waits for is
        /// dropped.
        /// </summary>
        private void ProcessEventQueue()
        {
            while (_eventQueue.Count > 0)
            {
                string eventName = _eventQueue.Dequeue();

                if (_verbose)
                {
                    Debug.LogFormat("[AnimEventHelper] {0} event: {1}", name, eventName);
                }

                // The object may be destroyed by a callback, which drops the list.
                if (awaitedEvents == null)
                {
                    _eventQueue.Clear();
                    return;
                }

                // Matching waits are taken out first, so a callback that waits again for the same
                // name is kept for a later event.
                _expiredEvents.Clear();
                for (int i = 0; i < awaitedEvents.Count; i++)
                {
                    if (awaitedEvents[i].eventName == eventName)
                    {
                        _expiredEvents.Add(i);
                    }
                }

                var fired = new AwaitedEvent[_expiredEvents.Count];
                for (int i = _expiredEvents.Count - 1; i >= 0; i--)
                {
                    fired[i] = awaitedEvents[_expiredEvents[i]];
                    awaitedEvents.RemoveAt(_expiredEvents[i]);
                }

                foreach (var awaitedEvent in fired)
                {
                    if (_verbose)
                    {
                        Debug.LogFormat("[AnimEventHelper] {0} done: {1}", name, awaitedEvent);
                    }
                    awaitedEvent.action?.Invoke(true);
                }
            }
        }
    }
}
