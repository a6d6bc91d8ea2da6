/*
 * Resolves asset requests into an AssetDefinition. An entry repository maps a path, or a bundle
 * name, asset name and type, to an entry; a bundle definition repository then supplies the bundle
 * definition for that entry's actual bundle.
 */
using System;

namespace BridaFen.ABLib.Internal
{
    public class AssetDefinitionRepository : IAssetDefinitionRepository
    {
        public bool verbose = false;

        public AssetDefinitionRepository(IAssetBundleDefinitionRepository definitionRepository, IAssetEntryRepository entryRepository)
        {
            DefinitionRepository = definitionRepository;
            EntryRepository = entryRepository;
        }

        public IAssetBundleDefinitionRepository DefinitionRepository { get; private set; }
        public IAssetEntryRepository EntryRepository { get; private set; }

        /// <summary>
        /// Finds the entry by path and uses its actual bundle name. The asset name is left null, so
        /// the resulting definition identifies the asset by path only.
        /// </summary>
        public AssetDefinition Get(string assetPath)
        {
            var entry = EntryRepository.Get(assetPath);
            if (entry == null)
            {
                return null;
            }

            return Get(entry.actualBundleName, null, assetPath);
        }

        public AssetDefinition Get<T>(string bundleName, string assetName)
        {
            return Get(bundleName, assetName, typeof(T));
        }

        /// <summary>
        /// When no entry matches, it falls back to the requested bundle name with a null path.
        /// Otherwise it uses the entry's actual bundle name and path.
        /// </summary>
        public AssetDefinition Get(string bundleName, string assetName, Type assetType)
        {
            var entry = EntryRepository.Get(bundleName, assetName, assetType);
            if (entry == null)
            {
                return Get(bundleName, assetName, (string)null);
            }

            return Get(entry.actualBundleName, assetName, entry.assetPath);
        }

        /// <summary>
        /// Returns null when the bundle has no definition; both public lookups pass this null on to
        /// their callers.
        /// </summary>
        private AssetDefinition Get(string bundleName, string assetName, string assetPath)
        {
            var def = DefinitionRepository.GetDefinition(bundleName);
            if (def == null)
            {
                return null;
            }

            return new AssetDefinition(def, assetName, assetPath);
        }
    }
}
