/*
 * Implements IAssetBundleManifest from the asset entry repository alone. Bundle names are taken
 * from the entries, and every bundle reports no dependencies and the same fixed checksum and size,
 * whatever its name.
 */
using System.Collections.Generic;
using System.Linq;

using BridaFen.DownloadModule;

namespace BridaFen.ABLib.Internal
{
    public class AssetBundleManifestSimulation : IAssetBundleManifest
    {
        readonly IAssetEntryRepository _entryRepository;

        public AssetBundleManifestSimulation(IAssetEntryRepository entryRepository)
        {
            _entryRepository = entryRepository;
        }

        public IEnumerable<string> GetAllAssetBundles()
        {
            // Several entries in one bundle yield a single name, and names appear in the order of
            // their first entry.
            return _entryRepository.Entries.Select(e => e.actualBundleName).Distinct();
        }

        public IEnumerable<string> GetDirectDependencies(string assetBundleName)
        {
            return new string[0];
        }

        public Checksum GetAssetBundleChecksum(string assetBundleName)
        {
            return (Checksum)0u;
        }

        public uint GetAssetBundleSize(string assetBundleName)
        {
            return 1;
        }
    }
}
