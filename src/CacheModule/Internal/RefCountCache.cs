/*
 * Returns an entry once its reference count falls to zero on unregistration; the count is zeroed
 * at setup and raised by each registration. Removal is refused while the entry is still
 * referenced.
 */
namespace BridaFen.CacheModule.Internal
{
	public abstract class RefCountCache<N, R, E> : CacheBase<N, R, E>
		where E : RefCountCacheEntry<N, R>, new()
	{
		public RefCountCache(int capacity = 0)
			: base(capacity)
		{
			
		}
		
		protected override void SetupEntry(E entry)
		{
			entry.refCount = 0;
		}

		protected override bool TryRemoveEntry(E entry)
		{
			if (entry.refCount > 0)
			{
				return false;
			}
			
			Return(entry);
			
			return true;
		}

		public int GetRefCount(R resource)
		{
			E entry;
			
			// A resource that isn't cached reports zero references.
			if ((entry = GetEntry(resource)) == null)
			{
				return 0;
			}
			
			return entry.refCount;
		}

		protected override void RegisterEntry(E entry)
		{
			++entry.refCount;
		}

		protected override void UnregisterEntry(E entry)
		{
			int c;
			
			if ((c = --entry.refCount) > 0)
			{
				return;
			}
			
			Return(entry);
		}
	}
}
