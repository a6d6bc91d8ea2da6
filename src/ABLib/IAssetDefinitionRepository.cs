using System;

namespace BridaFen.ABLib
{
    /// <summary>
    /// <para>Provides definitions of assets.</para>
    /// <para>The definitions are organized in AssetBundleDefinitionRepository.</para>
    /// </summary>
    public interface IAssetDefinitionRepository
    {
        IAssetBundleDefinitionRepository DefinitionRepository { get; }
        IAssetEntryRepository EntryRepository { get; }

        AssetDefinition Get(string assetPath);

        AssetDefinition Get(string bundleName, string assetName, Type type);

        AssetDefinition Get<T>(string bundleName, string assetName);
    }
}
