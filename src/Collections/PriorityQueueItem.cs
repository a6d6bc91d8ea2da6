/*
 * Wraps a payload with a salience and a derived Priority equal to its salience plus the Priority
 * of each item that depends on it, so work that others wait on ranks higher. Links go both ways:
 * AddDependency records the dependency and registers this item among its dependents. That also
 * subscribes the dependency to this item's PriorityChanged. A priority change then ripples to
 * every item it depends on and further up their chains, each one recomputing in Refresh.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BridaFen.Collections
{
	public class PriorityQueueItem<T> : IDisposable, IComparable<PriorityQueueItem<T>>
	{
		public readonly ulong id;
		public readonly T payload;
		private uint _salience;
		/// <summary>
		/// For example, salience 2 with dependents at priorities 3 and 5 gives a Priority of 10.
		/// </summary>
		private ulong _priority;

		public readonly HashSet<PriorityQueueItem<T>> dependencies; // items PriorityQueueItem depends on
		public readonly HashSet<PriorityQueueItem<T>> dependents; // items PriorityQueueItem has

		public PriorityQueueItem(ulong id, T payload, uint salience, IEnumerable<PriorityQueueItem<T>> dependencies = null)
		{
			this.id = id;
			this.payload = payload;
			dependents = new HashSet<PriorityQueueItem<T>>();
			this.dependencies = new HashSet<PriorityQueueItem<T>>();

			_salience = salience;
			if (null != dependencies)
			{
				foreach (PriorityQueueItem<T> item in dependencies)
				{
					AddDependency(item);
				}
			}
			// Until now Priority is 0, so the dependencies linked above counted 0 for this item.
			// Raising it here fires PriorityChanged, and they refresh to include it.
			Refresh();
		}

		public event Action<PriorityQueueItem<T>> PriorityChanged;

		public uint Salience
		{
			get { return _salience; }
			set
			{
				if (_salience != value)
				{
					_salience = value;
					Refresh();
				}
			}
		}

		public ulong Priority
		{
			get { return _priority; }
			private set
			{
				if (_priority != value)
				{
					_priority = value;
					if (null != PriorityChanged)
					{
						PriorityChanged(this);
					}
				}
			}
		}

		private void Refresh()
		{
			ulong priority = _salience;
			foreach (PriorityQueueItem<T> item in dependents)
			{
				priority += item.Priority;
			}
			Priority = priority;
		}

		public void AddDependency(PriorityQueueItem<T> dependency)
		{
			if (dependencies.Add(dependency))
			{
				// register reverse dependency
				dependency.AddDependent(this);
			}
		}

		public void RemoveDependency(PriorityQueueItem<T> dependency)
		{
			if (dependencies.Remove(dependency))
			{
				// unregister reverse dependency
				dependency.RemoveDependent(this);
			}
		}

		public void ClearDependencies()
		{
			foreach(PriorityQueueItem<T> dependency in dependencies)
			{
				dependency.RemoveDependent(this);
			}
			dependencies.Clear();
		}

		private void AddDependent(PriorityQueueItem<T> dependent)
		{
			dependents.Add(dependent);
			// The dependency listens to the dependent, so any change in the dependent's priority
			// re-runs this item's Refresh.
			dependent.PriorityChanged += HandleDependendentPriorityChanged;
			Refresh();
		}

		private void RemoveDependent(PriorityQueueItem<T> dependent)
		{
			dependent.PriorityChanged -= HandleDependendentPriorityChanged;
			if (dependents.Remove(dependent))
			{
				Refresh();
			}
		}

		private void ClearDependents()
		{
			foreach(PriorityQueueItem<T> dependent in dependents)
			{
				dependent.PriorityChanged -= HandleDependendentPriorityChanged;
			}
			dependents.Clear();
			// With no dependents left, Priority falls back to the bare salience.
			Refresh();
		}

		private void HandleDependendentPriorityChanged(PriorityQueueItem<T> dependency)
		{
			Refresh();
		}

		public int CompareTo(PriorityQueueItem<T> other)
		{
			int result;
			// highest priority first
			result = Priority.CompareTo(other.Priority);
			if (result != 0)
			{
				return result;
			}

			// On equal priority, a dependency ranks above its own dependent, so a max-first queue
			// yields it first.
			if (dependents.Contains(other))
			{
				return 1;
			}
			if (other.dependents.Contains(this))
			{
				return -1;
			}

			result = id.CompareTo(other.id);
			// For example, with ids 3 and 7, 3.CompareTo(7) is -1, which is negated to 1, so id 3
			// ranks higher.
			return result * -1; // earlier added item first
		}

		public void Dispose()
		{
			// Detaches from its dependents first, which resets its own priority to salience. Then
			// it unregisters from each dependency so those refresh without it.
			ClearDependents();
			ClearDependencies();
		}
	}
}
