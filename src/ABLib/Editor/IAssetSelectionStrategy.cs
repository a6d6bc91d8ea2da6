/*
 * Contract exposing a bundle directory, the selected asset paths, and a bundle name for each path.
 */
using System.Collections.Generic;

namespace BridaFen.ABLib.Editor
{
    public interface IAssetSelectionStrategy
    {
        string AssetBundleDirectory { get; }
        string GetAssetBundleName(string path);
        IEnumerable<string> GetSelectedAssets();
    }
}
