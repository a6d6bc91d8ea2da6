/*
 * Contract for asset bundle definitions looked up by name, with Setup receiving a head and a next
 * repository.
 */
using System.Collections.Generic;

namespace BridaFen.ABLib
{
    public interface IAssetBundleDefinitionRepository
    {
        void Setup(IAssetBundleDefinitionRepository head, IAssetBundleDefinitionRepository next);

        IEnumerable<string> GetAllNames();
        AssetBundleDefinition GetDefinition(string name);
    }
}
