/*
 * One cached item: its name, resource, weight and verbose flag. ToString shows the name.
 */
namespace BridaFen.CacheModule.Internal
{
	public class CacheBaseEntry<N, R>
	{
		public override string ToString()
		{
			return name.ToString();
		}

		internal N name;
		internal R resource;

		internal int weight;

		internal bool verbose;
	}
}
