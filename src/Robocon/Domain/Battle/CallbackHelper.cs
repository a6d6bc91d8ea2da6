/*
 * Combines asynchronous callbacks: one fires a callback after a set number of completions, the
 * other runs operations one after another, each starting when the previous one signals completion.
 */
using System;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle
{
    public static class CallbackHelper
    {
        public static Action CreateIncrementalCallback(int count, Action callback)
        {
            if (callback == null)
                return null;

            int doneCount = 0;
            // Fires only on the exact count-th call; with count 3 the third call runs the callback
            // and a fourth does nothing. A count of 0 or less never fires.
            return () =>
            {
                if (++doneCount == count && callback != null)
                    callback();
            };
        }

        public static void ChainCallbacks<T>(IEnumerable<T> items, Action<T, Action> operation, Action callback)
        {
            // An empty sequence runs the callback at once; the chain halts if an operation never
            // calls its continuation.
            ChainCallbacksRecursive(items.GetEnumerator(), operation, callback);
        }

        static void ChainCallbacksRecursive<T>(IEnumerator<T> item, Action<T, Action> operation, Action callback)
        {
            if (!item.MoveNext())
            {
                if (callback != null)
                    callback();
                return;
            }
            operation(item.Current, () =>
                ChainCallbacksRecursive(item, operation, callback));
        }

    }
}
