/*
 * Holds the bundle list of a build as a case-insensitive map from bundle name to entry, and
 * answers dependency, checksum and size lookups from it. The binary layout is the schema version,
 * then the entry count, then each entry. Every construction checks that each named dependency is
 * present, including the one done by Deserialize.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using BridaFen.ABLib.Internal;
using BridaFen.DownloadModule;

namespace BridaFen.ABLib
{
	public class AssetBundleManifest : IAssetBundleManifest
	{
		public const uint SCHEMA_VERSION = 1;

		private Dictionary<string, AssetBundleManifestEntry> _entries;

		public AssetBundleManifest(IEnumerable<AssetBundleManifestEntry> entries) {
			// A null sequence gives an empty manifest. Two entries whose names differ only in case
			// make ToDictionary throw.
			var d = (entries ?? new AssetBundleManifestEntry[0]).ToDictionary(e => e.name, e => e, StringComparer.OrdinalIgnoreCase);
			foreach (var e in d.Values)
			{
				foreach (var dependency in e.DependencyNames)
				{
					// Dependencies are matched with the same ignore-case comparer, so an entry
					// named "UI" satisfies a dependency on "ui".
					if (!d.ContainsKey(dependency))
					{
						throw new Exception(string.Format("Dependency {0} of {1} not found!", dependency, e.name));
					}
				}
			}
			_entries = d;
		}

		public void Serialize(BinaryWriter writer) {
			writer.Write(SCHEMA_VERSION);
			writer.Write(_entries.Values.Count());
			foreach (var entry in _entries.Values)
			{
				entry.Serialize(writer);
			}
		}

		public static AssetBundleManifest Deserialize(BinaryReader reader) {
			var v = reader.ReadUInt32();
			if (v != SCHEMA_VERSION)
			{
				throw new Exception(string.Format("Incompatible schema version: {0}", v));
			}
			var entries = new AssetBundleManifestEntry[reader.ReadInt32()];
			for (var i = 0; i < entries.Length; ++i)
			{
				entries[i] = AssetBundleManifestEntry.Deserialize(reader);
			}
			return new AssetBundleManifest(entries);
		}

		public IEnumerable<string> GetAllAssetBundles() {
			return _entries.Keys;
		}

		public IEnumerable<string> GetDirectDependencies(string assetBundleName) {
			return _entries[assetBundleName].DependencyNames;
		}

		public Checksum GetAssetBundleChecksum(string assetBundleName) {
			return (Checksum)_entries[assetBundleName].crc;
		}

		public uint GetAssetBundleSize(string assetBundleName) {
			return _entries[assetBundleName].size;
		}
	}
}
