/*
 * Keeps asset entries in a list sorted by asset key, with a parallel list of those keys so
 * List.BinarySearch can find positions. Add inserts each entry after any equal keys, so both lists
 * stay aligned and sorted. Get normalizes a path into a key prefix, scans the run of keys that
 * share that prefix, and picks an entry by a match score. Serialize and Deserialize store only
 * entry ids, so the caller supplies the id map, and the stored order is read back without
 * re-sorting.
 */
using System.Collections.Generic;
using System.IO;

namespace BridaFen.ABLib.Internal
{
	public class AssetEntryIndex
	{
		public AssetEntryIndex()
		{
			_index = new List<string>();
			_entries = new List<AssetEntry>();
		}
		
		private AssetEntryIndex(string[] index, AssetEntry[] entries)
		{
			_index = new List<string>(index);
			_entries = new List<AssetEntry>(entries);
		}
		
		public IEnumerable<AssetEntry> Entries
		{
			get { return _entries; }
		}

		/// <summary>
		/// Reads a count, then that many ids, and resolves each id through the map. Keys are
		/// rebuilt from each entry's assetKey in read order, so lookups rely on the order having
		/// been sorted when written, as Serialize produces it. A missing id throws.
		/// </summary>
		public static AssetEntryIndex Deserialize(IDictionary<int, AssetEntry> map, BinaryReader reader)
		{
			int length = reader.ReadInt32();
			
			AssetEntry[] entries = new AssetEntry[length];
			
			for (int i = 0; i < length; ++i)
			{
				entries[i] = map[reader.ReadInt32()];
			}
			
			string[] index = new string[length];
			
			for (int i = 0; i < length; ++i)
			{
				index[i] = entries[i].assetKey;
			}
			
			return new AssetEntryIndex(index, entries);
		}

		/// <summary>
		/// Writes the count, then each entry's id in list order. Every entry must have an id in the
		/// map.
		/// </summary>
		public void Serialize(IDictionary<AssetEntry, int> map, BinaryWriter writer)
		{
			writer.Write(_entries.Count);
			
			foreach (var entry in _entries)
			{
				writer.Write(map[entry]);
			}
		}

		public void Add(AssetEntry entry)
		{
			string index = entry.assetKey;
			
			// BinarySearch returns a found position, or the complement of the insertion point when
			// the key is absent.
			int i = _index.BinarySearch(index);
			
			bool match = i >= 0;
			
			if (!match)
			{
				i = ~i;
			}
			
			// With duplicate keys, a hit may land on any of them, so the position moves past every
			// equal key. For keys a, b, b, adding b lands at 3.
			if (match)
			{
				for (; i < _index.Count; ++i)
				{
					if (!_index[i].Equals(index))
					{
						break;
					}
				}
			}
			
			// Both lists use the same position, so key i always describes entry i.
			_entries.Insert(i, entry);
			_index.Insert(i, index);
		}

		public AssetEntry Get<T>(string assetPath)
		{
			return Get(assetPath, typeof(T));
		}
		
		public AssetEntry Get(string assetPath, System.Type type)
		{
			return Get(assetPath, type.FullName);
		}
		
		/// <summary>
		/// Returns false once the key lacks the query prefix, which ends the scan in Get. Otherwise
		/// a prefix match scores 1. A stored path ending with the query path adds 1, and equal
		/// paths add another 1. Equal file names without extension add 1, and an equal type adds 1,
		/// for at most 5.
		/// </summary>
		static bool GetEntryMatchScore(
			string matchIndex,
			AssetEntry matchEntry,
			string entryKey,
			string assetPath,
			string assetType,
			out int score
		)
		{
			score = 0;
			
			if (!matchIndex.StartsWith(entryKey))
			{
				return false;
			}
			
			++score;
			
			if (matchEntry.assetPath.EndsWith(assetPath))
			{
				++score;
				
				if (matchEntry.assetPath.Equals(assetPath))
				{
					++score;
				}
			}
			
			string matchName = Path.GetFileNameWithoutExtension(matchEntry.assetPath);
			string name = Path.GetFileNameWithoutExtension(assetPath);
			
			if (matchName == name)
			{
				++score;
			}
			
			if (matchEntry.assetType.Equals(assetType))
			{
				++score;
			}
			
			return true;
		}

		public AssetEntry Get(string assetPath, string type)
		{
			string normalizedAssetPath = AssetEntry.NormalizeAssetPath(assetPath);
			string normalizedType = AssetEntry.NormalizeAssetType(type);
			
			string indexKey = AssetEntry.ConvertNormalizedAssetPathToIndexKey(normalizedAssetPath);
			
			int i = _index.BinarySearch(indexKey);
			
			bool match = i >= 0;
			
			if (!match)
			{
				i = ~i;
			}
			
			// The search position may fall inside the run of keys that share the prefix, so this
			// steps back to the first of them.
			for (; i > 0; --i)
			{
				if (!_index[i - 1].StartsWith(indexKey))
				{
					break;
				}
			}
			
			int maxCurrScore = 0;
			
			// Returns the first entry that scores strictly higher than its successor and no lower
			// than the best seen so far. At the end of the run, the last entry wins only if it
			// beat that running score. For example, scores 2, 3, 1 return the second entry, while
			// scores 2, 2 ending the run return null.
			for (int j = i; j < _index.Count; ++j)
			{
				string currIndex = _index[j];
				AssetEntry currEntry = _entries[j];
				
				int currScore;
				
				if (!GetEntryMatchScore(
					currIndex, currEntry,
					indexKey, normalizedAssetPath, normalizedType,
					out currScore
				))
				{
					break;
				}
				
				if (currScore < maxCurrScore)
				{
					break;
				}
				
				if (j >= _entries.Count - 1)
				{
					if (currScore > maxCurrScore)
					{
						return currEntry;
					}
					
					break;
				}
				
				string nextIndex = _index[j + 1];
				AssetEntry nextEntry = _entries[j + 1];
				
				int nextScore;
				
				if (!GetEntryMatchScore(
					nextIndex, nextEntry,
					indexKey, normalizedAssetPath, normalizedType,
					out nextScore
				))
				{
					if (currScore > maxCurrScore)
					{
						return currEntry;
					}
					
					break;
				}
				
				if (currScore > nextScore)
				{
					return currEntry;
				}
				
				maxCurrScore = currScore;
			}

			return null;
		}

		readonly List<string> _index;
		readonly IList<AssetEntry> _entries;
		
		public bool verbose;
	}
}
