// Stand-in for the C5 collections library (not served here): the priority queue interface that IntervalHeap implements,
// with only the members the game calls.
using System.Collections.Generic;

namespace C5
{
    /// <summary>
    /// A priority queue whose entries are reached through handles, so an entry whose priority
    /// changed can be put back in order with Replace or taken out with Delete.
    /// </summary>
    public interface IPriorityQueue<T> : IEnumerable<T>
    {
        bool IsEmpty { get; }

        /// <summary>
        /// Adds the item and sets handle to a new handle for it; returns true when added.
        /// </summary>
        bool Add(ref IPriorityQueueHandle<T> handle, T item);

        /// <summary>
        /// Puts item in place of the entry of handle and returns the item it replaced.
        /// </summary>
        T Replace(IPriorityQueueHandle<T> handle, T item);

        /// <summary>
        /// Removes the entry of handle and returns its item.
        /// </summary>
        T Delete(IPriorityQueueHandle<T> handle);

        /// <summary>
        /// The greatest item, or default(T) when the queue is empty.
        /// </summary>
        T FindMax();

        /// <summary>
        /// Removes and returns the greatest item; throws when the queue is empty.
        /// </summary>
        T DeleteMax();
    }
}
