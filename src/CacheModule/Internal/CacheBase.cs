/*
 * Base for caches that map names to resources one to one. Each entry carries a positive weight,
 * added into TotalWeight and checked against an optional capacity, where 0 means unlimited.
 * Initialize must run exactly once before any other public call and can supply an action invoked
 * for each resource that leaves the cache. AddResource validates its input, asks Free to force out
 * weight when over capacity, indexes the new entry and registers it once. Subclasses decide
 * through the abstract hooks and Free when to hand an entry to Return.
 */
using System;

using System.Collections.Generic;

namespace BridaFen.CacheModule.Internal
{
	public abstract class CacheBase<N, R, E> : BridaFen.DiagnosticModule.IInspectable, ICache<N, R>
		where E : CacheBaseEntry<N, R>, new()
	{
		protected CacheBase(int capacity = 0)
		{
			if (capacity < 0)
			{
				throw new ArgumentOutOfRangeException("capacity");
			}
			
			_capacity = capacity;

			TotalWeight = 0;

			_nameIndex = new Dictionary<N, E>();
			_resourceIndex = new Dictionary<R, E>();
			
			_returnAction = null;
			_initialized = false;
		}
		
		public virtual int TotalWeight { get; private set; }

		public virtual void Initialize(Action<N, R> returnAction = null)
		{
			if (_initialized)
			{
				throw new InvalidOperationException("Cache already initialized!");
			}
			
			_returnAction = returnAction;
			_initialized = true;
		}

		protected void CheckInitialized()
		{
			if (!_initialized)
			{
				throw new InvalidOperationException("Cache not initialized!");
			}
		}

		public void AddResource(N name, R resource, int weight = 1)
		{
			CheckInitialized();
			
			// For value types the default is rejected too, such as 0 for an int name.
			if (object.Equals(name, default(N)))
			{
				throw new ArgumentNullException("name");
			}
			
			if (object.Equals(resource, default(R)))
			{
				throw new ArgumentNullException("resource");
			}
			
			// A name or resource that is already cached is refused so both indexes and
			// TotalWeight stay consistent.
			if (_nameIndex.ContainsKey(name) || _resourceIndex.ContainsKey(resource))
			{
				throw new ArgumentException("Name or resource already cached!");
			}
			
			// Weight must be at least 1 and, when a capacity is set, must fit within it on its
			// own.
			if (weight < 1 || (_capacity > 0 && weight > _capacity))
			{
				throw new ArgumentOutOfRangeException("weight");
			}
			
			// Example: capacity 10, TotalWeight 8 and weight 4 ask Free for 2 forced units. If
			// eviction leaves less than 4 free, the add fails.
			if (_capacity > 0 && (TotalWeight + weight) > _capacity)
			{
				Free(TotalWeight + weight - _capacity, true/* force */);

				if ((TotalWeight + weight) > _capacity)
				{
					throw new Exception("Cache is full!");
				}
			}
			
			var entry = new E();
			
			entry.name = name;
			entry.resource = resource;
			entry.weight = weight;
			entry.verbose = verbose;
			
			// Lets subclasses set their own entry fields before the entry is indexed.
			SetupEntry(entry);

			// Name and resource are known to be new here, so each index gains one entry.
			_nameIndex[entry.name] = entry;
			_resourceIndex[entry.resource] = entry;
			
			TotalWeight += entry.weight;
			
			// The new resource starts with one registration through the subclass hook.
			RegisterResource(entry.resource);
		}
		
		protected virtual void SetupEntry(E entry)
		{
			
		}
		
		protected E GetEntry(R resource)
		{
			E entry;
			
			// Entry types are classes, so an unknown resource yields null.
			if (!_resourceIndex.TryGetValue(resource, out entry))
			{
				return default(E);
			}
			
			return entry;
		}
		
		protected E GetEntry(N name)
		{
			E entry;
			
			if (!_nameIndex.TryGetValue(name, out entry))
			{
				return default(E);
			}
			
			return entry;
		}
		
		protected abstract bool TryRemoveEntry(E entry);

		public bool GetResource(N name, out R resource)
		{
			CheckInitialized();
			
			E entry;
			
			if ((entry = GetEntry(name)) == null)
			{
				resource = default(R);
				return false;
			}

			resource = entry.resource;
			return true;
		}

		public bool TryRemoveResource(R resource)
		{
			CheckInitialized();
			
			E entry;
			
			if (!_resourceIndex.TryGetValue(resource, out entry))
			{
				// A resource that isn't cached counts as already removed.
				return true;
			}
			
			return TryRemoveEntry(entry);
		}

		protected abstract void RegisterEntry(E entry);

		public void RegisterResource(R resource)
		{
			CheckInitialized();
			
			// The indexer throws for a resource that isn't cached.
			RegisterEntry(_resourceIndex[resource]);
		}

		protected abstract void UnregisterEntry(E entry);

		public void UnregisterResource(R resource)
		{
			CheckInitialized();
			
			UnregisterEntry(_resourceIndex[resource]);
		}
		
		public virtual void Free(int weight = 0, bool force = false)
		{
			// The base version only checks initialization; subclasses override it to return
			// entries.
			CheckInitialized();
		}
		
		protected void Return(E entry)
		{
			// The entry leaves both indexes before the return action runs, and its weight is
			// subtracted last.
			_nameIndex.Remove(entry.name);
			_resourceIndex.Remove(entry.resource);
			
			if (_returnAction != null)
			{
				_returnAction(entry.name, entry.resource);
			}
			
			TotalWeight -= entry.weight;
		}
		
		readonly int _capacity;

		readonly IDictionary<N, E> _nameIndex;
		readonly IDictionary<R, E> _resourceIndex;

		Action<N, R> _returnAction;

		bool _initialized;

		public bool verbose;
	}
}
