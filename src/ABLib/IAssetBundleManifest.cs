/*
 * Contract for manifest queries: every bundle name, plus the direct dependencies, checksum and
 * unsigned size of one named bundle.
 */
using System.Collections.Generic;
using BridaFen.DownloadModule;

namespace BridaFen.ABLib
{
    public interface IAssetBundleManifest
    {
        IEnumerable<string> GetAllAssetBundles();
        IEnumerable<string> GetDirectDependencies(string assetBundleName);
        Checksum GetAssetBundleChecksum(string assetBundleName);
        uint GetAssetBundleSize(string assetBundleName);
    }
}
