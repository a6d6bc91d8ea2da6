/*
 * Fixes the internal MRU cache to its plain entry type, passing constructor arguments through
 * unchanged.
 */
using BridaFen.CacheModule.Internal;

namespace BridaFen.CacheModule
{
	public class MRUCache<N, R> : MRUCache<N, R, MRUCacheEntry<N, R>>
	{
		public MRUCache(int capacity = 0, float expirationTreshold = 0.0f, int springThreshold = 0, float springStiffness = 0.0f)
			: base(capacity, expirationTreshold, springThreshold, springStiffness)
		{
			
		}
	}
}
