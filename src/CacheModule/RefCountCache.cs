/*
 * Fixes the internal reference-counting cache to its plain entry type.
 */
using BridaFen.CacheModule.Internal;

namespace BridaFen.CacheModule
{
	public class RefCountCache<N, R> : RefCountCache<N, R, RefCountCacheEntry<N, R>>
	{
		public RefCountCache(int capacity = 0)
			: base(capacity)
		{
			
		}
	}
}
