/*
 * Holds asset entries in two ways: by asset path, and per bundle name in an AssetEntryIndex. An
 * entry is listed under its expected bundle, and also under its actual bundle when the two differ.
 * Add replaces any entry with the same path, first taking the old one out of both of its bundle
 * indexes. Serialize writes each distinct entry once, then each bundle as a name plus entry ids.
 * Deserialize reads that same layout back and rebuilds the path map from the entries.
 */
using System;

using System.Collections.Generic;

using System.IO;

using System.Linq;

namespace BridaFen.ABLib.Internal
{
	public class AssetEntryRepository : IAssetEntryRepository
	{
		public AssetEntryRepository()
		{
			_assetIndex = new Dictionary<string, AssetEntry>();
			_bundleAssetIndex = new Dictionary<string, AssetEntryIndex>();
		}
		
		/// <summary>
		/// Used by Deserialize to adopt maps it has already filled.
		/// </summary>
		AssetEntryRepository(IDictionary<string, AssetEntry> assetIndex, IDictionary<string, AssetEntryIndex> bundleAssetIndex)
		{
			_assetIndex = assetIndex;
			_bundleAssetIndex = bundleAssetIndex;
		}
		
		public IEnumerable<AssetEntry> Entries
		{
			get { return _assetIndex.Values; }
		}

		public void Serialize(BinaryWriter writer)
		{
			// An entry listed under two bundles is collapsed into one set member, so it is written
			// once.
			var entries = _bundleAssetIndex.Values.Aggregate(
				new HashSet<AssetEntry>(),
				(aggregate, index) =>
					{
						aggregate.UnionWith(index.Entries);
						return aggregate;
					}
			);
			
			writer.Write(entries.Count);
			
			foreach (var entry in entries)
			{
				entry.Serialize(writer);
			}
			
			// Ids are positions in the order the set was just enumerated and written, which
			// matches the positions Deserialize assigns while reading.
			var indexes = entries
				.Select((e, i) => new { entry = e, id = i })
				.ToDictionary(pair => pair.entry, pair => pair.id);
			
			writer.Write(_bundleAssetIndex.Count);
			
			foreach (var pair in _bundleAssetIndex)
			{
				writer.Write(pair.Key);
				pair.Value.Serialize(indexes, writer);
			}
		}

		public static AssetEntryRepository Deserialize(BinaryReader reader)
		{
			int entryLength = reader.ReadInt32();
			
			var entryArray = new AssetEntry[entryLength];
			
			for (int i = 0; i < entryLength; ++i)
			{
				entryArray[i] = AssetEntry.Deserialize(reader);
			}
			
			// ToDictionary throws if two entries share an asset path.
			var entryMap = entryArray.ToDictionary(e => e.assetPath, e => e);
			
			// Maps each position back to its entry, the inverse of the ids Serialize wrote, so
			// every bundle index resolves to the same shared instances.
			var indexMap = entryArray
				.Select((e, i) => new { entry = e, id = i })
				.ToDictionary(pair => pair.id, pair => pair.entry) as IDictionary<int, AssetEntry>;

			var bundleAssetIndex = new Dictionary<string, AssetEntryIndex>();
			
			int bundleNameLength = reader.ReadInt32();
			
			for (int i = 0; i < bundleNameLength; ++i)
			{
				string bundleName = reader.ReadString();
				AssetEntryIndex index = AssetEntryIndex.Deserialize(indexMap, reader);
				bundleAssetIndex[bundleName] = index;
			}
			
			return new AssetEntryRepository(entryMap, bundleAssetIndex);
		}

		public void Add(AssetEntry entry)
		{
			AssetEntry previous;
			
			if (_assetIndex.TryGetValue(entry.assetPath, out previous))
			{
				// Both bundle names are cleared even when they are equal; the second pass then
				// finds nothing to remove.
				RemoveFromIndex(previous.expectedBundleName, previous);
				RemoveFromIndex(previous.actualBundleName, previous);
			}
			
			_assetIndex[entry.assetPath] = entry;
			
			Append(entry.expectedBundleName, entry);
			
			// When the two bundle names match, the entry is added once, so that bundle's index
			// holds no duplicate.
			if (entry.expectedBundleName != entry.actualBundleName)
			{
				Append(entry.actualBundleName, entry);
			}
		}
		
		/// <summary>
		/// AssetEntryIndex has no removal, so this rebuilds the bundle's index without the given
		/// entry, compared by reference. Re-adding keeps the remaining entries sorted. An unknown
		/// bundle name is ignored.
		/// </summary>
		void RemoveFromIndex(string bundleName, AssetEntry entry)
		{
			AssetEntryIndex index;
			
			if (!_bundleAssetIndex.TryGetValue(bundleName, out index))
			{
				return;
			}
			
			var rebuilt = new AssetEntryIndex();
			
			foreach (var e in index.Entries)
			{
				if (!ReferenceEquals(e, entry))
				{
					rebuilt.Add(e);
				}
			}
			
			_bundleAssetIndex[bundleName] = rebuilt;
		}
		
		/// <summary>
		/// Creates a bundle's index the first time an entry is added under that name.
		/// </summary>
		void Append(string bundleName, AssetEntry entry)
		{
			AssetEntryIndex index;
			
			if (!_bundleAssetIndex.TryGetValue(bundleName, out index))
			{
				index = new AssetEntryIndex();
				_bundleAssetIndex[bundleName] = index;
			}
			
			index.Add(entry);
		}

		public AssetEntry Get(string assetPath)
		{
			// The query path is normalized before lookup; null means no entry is stored under it.
			var normalizedAssetPath = AssetEntry.NormalizeAssetPath(assetPath);
			AssetEntry output;
			
			if (!_assetIndex.TryGetValue(normalizedAssetPath, out output))
			{
				return null;
			}
			
			return output;
		}

		public AssetEntry Get<T>(string bundleName, string assetName)
		{
			return Get(bundleName, assetName, typeof(T));
		}
		
		/// <summary>
		/// Returns null for an unknown bundle. Otherwise the bundle index normalizes the asset name
		/// and the type's full name and picks the best-scoring entry, which may also be null.
		/// </summary>
		public AssetEntry Get(string bundleName, string assetName, Type assetType)
		{
			var normalizedBundleName = AssetEntry.NormalizeAssetBundleName(bundleName);
			
			AssetEntryIndex index;
			
			if (!_bundleAssetIndex.TryGetValue(normalizedBundleName, out index))
			{
				return null;
			}
			
			AssetEntry output = index.Get(assetName, assetType);
			
			return output;
		}

		readonly IDictionary<string, AssetEntry> _assetIndex;
		readonly IDictionary<string, AssetEntryIndex> _bundleAssetIndex;

		public bool verbose;
	}
}
