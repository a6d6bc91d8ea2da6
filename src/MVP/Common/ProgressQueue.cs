using System;
using System.Collections.Generic;

namespace BridaFen.MVP.Common
{
    /// <summary>
    /// First-in first-out queue whose head is worked on in place: SetInProgress marks it, and
    /// FinalizeProgress removes it and lets the next one start. Count includes the head.
    /// </summary>
    public class ProgressQueue<T>
    {
        private readonly LinkedList<T> _items = new LinkedList<T>();
        private bool _inProgress;

        public int Count
        {
            get { return _items.Count; }
        }

        public bool InProgress
        {
            get { return _inProgress; }
        }

        public void Enqueue(T item)
        {
            _items.AddLast(item);
        }

        /// <summary>
        /// The head, whether in progress or waiting; default when empty.
        /// </summary>
        public T Peek()
        {
            return _items.Count > 0 ? _items.First.Value : default(T);
        }

        public void SetInProgress()
        {
            _inProgress = _items.Count > 0;
        }

        public void FinalizeProgress()
        {
            if (_items.Count > 0)
            {
                _items.RemoveFirst();
            }
            _inProgress = false;
        }

        /// <summary>
        /// The first queued item that the comparer matches with the prototype; default when none.
        /// </summary>
        public T GetItemByPrototype(T prototype, Func<T, T, bool> comparer)
        {
            foreach (var item in _items)
            {
                if (comparer(item, prototype))
                {
                    return item;
                }
            }
            return default(T);
        }
    }
}
