using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
    public static class StoreBanner_Extensions
    {
        /// <summary>
        /// Sort comparer by ascending DisplayOrder, null banners first, as StoreBanner orders them.
        /// </summary>
        public static int CompareByDisplayOrder(this StoreBanner bannerA, StoreBanner bannerB)
        {
            return StoreBanner.CompareDisplayOrder(bannerA, bannerB);
        }
    }
}
