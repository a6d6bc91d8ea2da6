/*
 * Queues payloads in a C5 interval heap of PriorityQueueItem wrappers and takes the largest first,
 * so items can be reprioritized in place. Two dictionaries tie the pieces together: one maps a
 * payload to its wrapper, and one maps a wrapper to its heap handle. Each wrapper's
 * PriorityChanged event is wired to a handler that calls Replace through the handle. A salience
 * change, or a change that flows in from linked items, therefore repositions the entry without
 * removing and re-adding it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using C5;

namespace BridaFen.Collections
{
	// Equatable to T (payload)
	public class PriorityQueue<T> : IEnumerable<T>
	{
		private readonly IComparer<PriorityQueueItem<T>> _comparer;
		private readonly IPriorityQueue<PriorityQueueItem<T>> _heap;
		/// <summary>
		/// Kept in step with _heap by Add, Remove and Dequeue, so a queued wrapper's handle can be
		/// found for Replace and Delete.
		/// </summary>
		private readonly Dictionary<PriorityQueueItem<T>, IPriorityQueueHandle<PriorityQueueItem<T>>> _handles;
		/// <summary>
		/// Allows one wrapper per payload, so T's equality decides what counts as a duplicate; also
		/// serves every lookup by payload.
		/// </summary>
		private readonly Dictionary<T, PriorityQueueItem<T>> _items;
		/// <summary>
		/// Ids only increase, which lets CompareTo rank the earlier-added item first when
		/// priorities are equal.
		/// </summary>
		private ulong _itemIdIncrement;

		public PriorityQueue(int capacity = 16, IComparer<PriorityQueueItem<T>> comparer = null)
		{
			_comparer = comparer ?? Comparer<PriorityQueueItem<T>>.Default;
			_heap = new IntervalHeap<PriorityQueueItem<T>>(capacity, _comparer);
			_handles = new Dictionary<PriorityQueueItem<T>, IPriorityQueueHandle<PriorityQueueItem<T>>>(capacity);
			_items = new Dictionary<T, PriorityQueueItem<T>>(capacity);
			_itemIdIncrement = 0L;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public bool IsEmpty {
			get { return _heap.IsEmpty; }
		}

		private void HandleItemPriorityChanged(PriorityQueueItem<T> item)
		{
			// Replace puts the same wrapper back under its own handle, so the heap re-sifts it
			// with the updated Priority.
			_heap.Replace(_handles[item], item);
		}

		/// <summary>
		/// Each dependency must already be queued, or this throws before anything changes. A
		/// payload that is already queued also makes this throw before anything changes.
		/// </summary>
		public PriorityQueueItem<T> Add(T payload, uint salience, IEnumerable<T> depedencies = null)
		{
			if (_items.ContainsKey(payload))
			{
				throw new ArgumentException(string.Format("Payload already queued: {0}", payload));
			}
			IEnumerable<PriorityQueueItem<T>> resolvedDependencies = ResolveDepedencies(depedencies);

			// Post-increment, so the first item gets id 0, the next 1, and so on. Building the
			// wrapper links it to its dependencies, and their priorities grow by its own.
			var item = new PriorityQueueItem<T>(_itemIdIncrement++, payload, salience, resolvedDependencies);
			IPriorityQueueHandle<PriorityQueueItem<T>> newHandle = null;
			if (!_heap.Add(ref newHandle, item))
			{
				throw new Exception(string.Format("Unable to queue item with payload: {0}", payload));
			}
			_handles.Add(item, newHandle);
			// Subscribed only after the handle is stored, because the handler looks the handle up
			// in _handles.
			item.PriorityChanged += HandleItemPriorityChanged;
			_items.Add(item.payload, item);

			return item;
		}

		public uint GetSalience(T payload)
		{
			PriorityQueueItem<T> item;
			if (!_items.TryGetValue(payload, out item))
			{
				throw new Exception(string.Format("No queue item associated with payload: {0}", payload));
			}
			return item.Salience;
		}

		public void UpdateSalience(T payload, uint salience)
		{
			PriorityQueueItem<T> item;
			if (!_items.TryGetValue(payload, out item))
			{
				throw new Exception(string.Format("No queue item associated with payload: {0}",payload));
			}
			// The setter recomputes Priority, which updates this entry in the heap and cascades up
			// to the items this one depends on.
			item.Salience = salience;
		}

		public bool Remove(T payload)
		{
			PriorityQueueItem<T> item;
			if (!_items.TryGetValue(payload, out item))
			{
				return false;
			}

			// An item that others still depend on can't be removed, so its dependents have to
			// leave the queue first.
			if (0 < item.dependents.Count)
			{
				throw new InvalidOperationException(
					string.Format("Can't remove {0} that has dependents: {1}", 
						payload, string.Join(", ", item.dependents.Select(d => d.payload.ToString()).ToArray()))
				);
			}
			// Unlinking from its dependencies makes them drop this item's priority from theirs;
			// they are still subscribed, so they re-sift in the heap.
			item.Dispose();
			
			var handle = _handles[item];
			_heap.Delete(handle);
			_handles.Remove(item);
			item.PriorityChanged -= HandleItemPriorityChanged;
			_items.Remove(payload);
			return true;
		}

		public T Dequeue()
		{
			// A dependency's priority includes its dependents' priorities, so it never ranks below
			// them, and CompareTo breaks ties in its favour. Dependencies therefore come out
			// first. Unlike Peek, this makes no empty check.
			var item = _heap.DeleteMax();
			_handles.Remove(item);
			item.PriorityChanged -= HandleItemPriorityChanged;
			_items.Remove(item.payload);
			// Runs after unsubscribing, because dropping dependents changes this item's priority,
			// and Replace would otherwise look up a handle already removed.
			item.Dispose();
			return item.payload;
		}

		public T Peek()
		{
			// On an empty queue this returns default(T), which looks the same as a queued default
			// payload.
			var item = _heap.IsEmpty ? null : _heap.FindMax();
			if (null == item)
			{
				return default(T);
			}
			return item.payload;
		}

		private IEnumerable<PriorityQueueItem<T>> ResolveDepedencies(IEnumerable<T> depedencies)
		{
			if (null == depedencies)
			{
				// Null means no dependencies; the item constructor accepts null.
				return null;
			}
			
			var resolvedDependencies = new LinkedList<PriorityQueueItem<T>>();
			foreach (T t in depedencies)
			{
				PriorityQueueItem<T> item;
				if (!_items.TryGetValue(t, out item))
				{
					throw new Exception(string.Format("Missing depedency: {0}", t));
				}
				resolvedDependencies.AddLast(item);
			}
			return resolvedDependencies.AsEnumerable();
		}

		public IEnumerator<T> GetEnumerator()
		{
			// Enumerates a sorted copy, highest first, using the heap's comparer; the heap itself
			// is left untouched.
			return _heap.OrderByDescending(x => x, _comparer).Select(x => x.payload).GetEnumerator();
		}
	}
}
