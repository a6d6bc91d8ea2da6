using System;
using System.Collections;
using System.Collections.Generic;

namespace C5
{
    /// <summary>
    /// Stand-in for C5's IntervalHeap: an unordered list of entries, scanned with the comparer
    /// whenever the least or greatest item is asked for. Callers change an item's key in place and
    /// only then call Replace, sometimes for several items in a row (a PriorityQueueItem's change
    /// spreads to its dependencies first), so no order is kept between calls that a stale key
    /// could spoil. Add, Replace and Delete take constant time; FindMax, DeleteMin and DeleteMax
    /// take time linear in Count.
    /// </summary>
    public class IntervalHeap<T> : IPriorityQueue<T>
    {
        private readonly IComparer<T> _comparer;
        private readonly List<Handle> _entries;

        public IntervalHeap(int capacity) : this(capacity, null)
        {
        }

        public IntervalHeap(int capacity, IComparer<T> comparer)
        {
            _comparer = comparer ?? Comparer<T>.Default;
            _entries = new List<Handle>(Math.Max(0, capacity));
        }

        public bool IsEmpty
        {
            get { return _entries.Count == 0; }
        }

        public bool Add(ref IPriorityQueueHandle<T> handle, T item)
        {
            var entry = new Handle(this, _entries.Count, item);
            _entries.Add(entry);
            handle = entry;
            return true;
        }

        public T Replace(IPriorityQueueHandle<T> handle, T item)
        {
            var entry = Resolve(handle);
            var old = entry.item;
            entry.item = item;
            return old;
        }

        public T Delete(IPriorityQueueHandle<T> handle)
        {
            return RemoveAt(Resolve(handle).index);
        }

        public T FindMax()
        {
            return IsEmpty ? default(T) : _entries[IndexOfExtreme(1)].item;
        }

        public T DeleteMax()
        {
            return RemoveAt(IndexOfExtreme(1));
        }

        public T DeleteMin()
        {
            return RemoveAt(IndexOfExtreme(-1));
        }

        public IEnumerator<T> GetEnumerator()
        {
            var items = new T[_entries.Count];
            for (var i = 0; i < items.Length; i++)
            {
                items[i] = _entries[i].item;
            }
            return ((IEnumerable<T>)items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Index of the greatest entry for sign 1, of the least for sign -1; throws when empty.
        /// </summary>
        private int IndexOfExtreme(int sign)
        {
            if (IsEmpty)
            {
                throw new InvalidOperationException("The priority queue is empty.");
            }
            var best = 0;
            for (var i = 1; i < _entries.Count; i++)
            {
                if (sign * _comparer.Compare(_entries[i].item, _entries[best].item) > 0)
                {
                    best = i;
                }
            }
            return best;
        }

        /// <summary>
        /// Moves the last entry into the freed slot and invalidates the removed entry's handle.
        /// </summary>
        private T RemoveAt(int index)
        {
            var entry = _entries[index];
            var last = _entries.Count - 1;
            if (index != last)
            {
                _entries[index] = _entries[last];
                _entries[index].index = index;
            }
            _entries.RemoveAt(last);
            entry.index = -1;
            return entry.item;
        }

        private Handle Resolve(IPriorityQueueHandle<T> handle)
        {
            var entry = handle as Handle;
            if (entry == null || entry.owner != this || entry.index < 0)
            {
                throw new ArgumentException("The handle does not refer to an entry of this queue.", "handle");
            }
            return entry;
        }

        private sealed class Handle : IPriorityQueueHandle<T>
        {
            public readonly IntervalHeap<T> owner;
            public int index;
            public T item;

            public Handle(IntervalHeap<T> owner, int index, T item)
            {
                this.owner = owner;
                this.index = index;
                this.item = item;
            }
        }
    }
}
