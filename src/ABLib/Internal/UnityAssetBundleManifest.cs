/*
 * Adapts Unity's own AssetBundleManifest to IAssetBundleManifest. Bundle listings and direct
 * dependencies pass straight through, and each bundle's Hash128 is turned into a Checksum by an
 * explicit conversion.
 */
using BridaFen.DownloadModule;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.ABLib.Internal
{
	public class UnityAssetBundleManifest : IAssetBundleManifest
	{
		readonly UnityEngine.AssetBundleManifest _manifest;
		public UnityAssetBundleManifest(UnityEngine.AssetBundleManifest manifest) {
			_manifest = manifest;
		}

		public IEnumerable<string> GetAllAssetBundles() {
			return _manifest.GetAllAssetBundles();
		}

		public IEnumerable<string> GetDirectDependencies(string assetBundleName) {
			return _manifest.GetDirectDependencies(assetBundleName);
		}

		public Checksum GetAssetBundleChecksum(string assetBundleName) {
			return (Checksum)_manifest.GetAssetBundleHash(assetBundleName);
		}

		public uint GetAssetBundleSize(string assetBundleName) {
			return 1;
		}
	}
}
