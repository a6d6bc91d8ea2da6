/*
 * Contract that hands out bundle references by definition at a priority that defaults to Medium,
 * with Clear and events for added and returned bundles.
 */
using System;

namespace BridaFen.ABLib
{
    public interface IAssetBundleRepository
    {
        IAssetBundleReference Get(AssetBundleDefinition definition, AssetBundlePriorityType priority = AssetBundlePriorityType.Medium);
        void Clear();

        event Action<AssetBundleDefinition> AssetBundleAdded;
        event Action<AssetBundleDefinition> AssetBundleReturned;
    }
}
