/*
 * Gives outside code a way to build the internal AssetDefinitionRepository from a bundle
 * definition repository and an entry repository.
 */
using BridaFen.ABLib.Internal;

namespace BridaFen.ABLib
{
    public static class AssetDefinitionRepositoryFactory
    {
        public static IAssetDefinitionRepository Create(IAssetBundleDefinitionRepository definitionRepository, IAssetEntryRepository entryRepository)
        {
            return new AssetDefinitionRepository(definitionRepository, entryRepository);
        }
    }
}
