/*
 * Adds the cache time of the entry's last access, used to judge expiry.
 */
namespace BridaFen.CacheModule.Internal
{
	public class MRUCacheEntry<N, R> : RefCountCacheEntry<N, R>
	{
		internal float lastAccess
		{
			get { return _lastAccess; }
			set { _lastAccess = value; }
		}

		float _lastAccess;
	}
}
