/*
 * Holds an entry's reference count. The setter throws on a negative value, so a decrement at zero
 * fails. ToString prefixes the count.
 */
using System;

namespace BridaFen.CacheModule.Internal
{
	public class RefCountCacheEntry<N, R> : CacheBaseEntry<N, R>
	{
		internal int refCount
		{
			get { return _refCount; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}

				_refCount = value;
			}
		}
		
		public override string ToString()
		{
			return string.Format("[{0}] {1}", _refCount, base.ToString());
		}

		int _refCount;
	}
}
