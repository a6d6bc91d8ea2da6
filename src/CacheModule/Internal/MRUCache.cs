/*
 * Adds a limbo stage to reference counting. When an entry's count falls to zero, it is returned at
 * once if already expired; otherwise it waits in a set until it expires or is registered again.
 * Time advances only through Tick, and each entry records the time of its last access. Tick then
 * calls Free to return expired limbo entries. The expiration threshold shrinks as TotalWeight
 * grows past the spring threshold, so a heavier cache releases entries sooner.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using BridaFen.TimeModule;

namespace BridaFen.CacheModule.Internal
{
	public abstract class MRUCache<N, R, E> : RefCountCache<N, R, E>, ITickable
		where E : MRUCacheEntry<N, R>, new()
	{
		public MRUCache(int capacity = 0, float expirationTreshold = 0.0f, int springThreshold = 0, float springStiffness = 0.0f)
			: base(capacity)
		{
			if (springThreshold < 0)
			{
				throw new ArgumentOutOfRangeException("springThreshold");
			}
			
			if (springStiffness < 0.0f)
			{
				throw new ArgumentOutOfRangeException("springStiffness");
			}
			
			_expirationTreshold = expirationTreshold;
			_springThreshold = springThreshold;
			_springStiffness = springStiffness;
			
			_limbo = new HashSet<E>();

			Time = 0.0f;
			enabled = true;
		}
		
		protected float ExpirationThreshold
		{
			// Example: threshold 10, spring threshold 5, stiffness 0.5 and TotalWeight 9 give 10 -
			// 0.5 * 4 = 8. At TotalWeight 30 the threshold is -2.5, so every entry counts as
			// expired.
			get { return _expirationTreshold - _springStiffness * Math.Max(0, TotalWeight - _springThreshold); }
		}
		
		protected float Time { get; private set; }
		
		public bool enabled { get; set; }

		protected override void SetupEntry(E entry)
		{
			base.SetupEntry(entry);
			
			entry.lastAccess = Time;
		}
		
		protected override bool TryRemoveEntry(E entry)
		{
			if (_limbo.Remove(entry))
			{
				Return(entry);
				
				return true;
			}
			
			return base.TryRemoveEntry(entry);
		}

		protected override void RegisterEntry(E entry)
		{
			// Checked before the count rises, so a zero-count entry waiting in limbo is recognized
			// and taken out once it is registered again.
			var mayBeFromLimbo = entry.refCount == 0 && _limbo.Contains(entry);

			base.RegisterEntry(entry);
			
			entry.lastAccess = Time;
			
			if (entry.refCount > 0 && mayBeFromLimbo)
			{
				_limbo.Remove(entry);
			}
		}

		protected override void UnregisterEntry(E entry)
		{
			// Does not call the base, which would return the entry at zero. The count's setter
			// throws if it would drop below zero.
			entry.lastAccess = Time;
			
			--entry.refCount;
			
			if (entry.refCount > 0)
			{
				return;
			}
			
			// With the default threshold of 0, an entry expires the moment it is released, since
			// its age is 0.
			if (CheckEntryExpired(entry))
			{
				Return(entry);
			}
			else
			{
				_limbo.Add(entry);
			}
		}

		public override void Free(int weight = 0, bool force = false)
		{
			int freeWeight = 0;
			
			// A weight of 0 means keep freeing until no expired entry remains.
			while (_limbo.Count > 0 && (weight == 0 || freeWeight < weight))
			{
				var candidateEntries = _limbo.ToArray();
				
				// Forced freeing returns every limbo entry in one pass, expired or not.
				if (force)
				{
					foreach (var entry in candidateEntries)
					{
						Return(entry);
						freeWeight += entry.weight;
					}
					
					_limbo.ExceptWith(candidateEntries);
				}
				else
				{
					// The filter is lazy and Return lowers TotalWeight, so expiry is re-evaluated
					// against a changing threshold as entries go.
					var expiredEntries = candidateEntries.Where(CheckEntryExpired);

					if (expiredEntries.Count() < 1)
					{
						break;
					}

					var removeList = new LinkedList<E>();
					
					foreach (var entry in expiredEntries)
					{
						Return(entry);
						freeWeight += entry.weight;
						removeList.AddLast(entry);
						
						// Stops once freed weight exceeds the request. With weight 0 it stops
						// after one entry, and the outer loop repeats. Example: Tick's request of
						// 1 over expired weight-1 entries returns two of them.
						if (weight == 0 || freeWeight > weight)
						{
							break;
						}
					}
					
					_limbo.ExceptWith(removeList);
				}
			}
		}

		bool CheckEntryExpired(E entry)
		{
			return Time - entry.lastAccess >= ExpirationThreshold;
		}

		public void Tick(float deltaTime)
		{
			// Advances cache time, then returns a small amount of expired limbo weight on each
			// call.
			Time += deltaTime;
			
			Free(1, false);
		}

		readonly float _expirationTreshold;
		readonly int _springThreshold;
		readonly float _springStiffness;

		HashSet<E> _limbo;
	}
}
