/*
 * Contract listing asset entries and finding one by asset path, or by bundle name and asset name
 * with the type given as a generic argument or a Type.
 */
using System;
using System.Collections.Generic;

namespace BridaFen.ABLib
{
    public interface IAssetEntryRepository
    {
        IEnumerable<AssetEntry> Entries { get; }

        AssetEntry Get(string assetPath);

        AssetEntry Get<T>(string bundleName, string assetName);

        AssetEntry Get(string bundleName, string assetName, Type assetType);
    }
}
