using System;
using System.IO;
using System.Linq;

namespace BridaFen.ABLib
{
	/// <summary>
	/// One asset of the index: its path, its type, the bundle it was meant for and the bundle it is
	/// in. Paths and bundle names are kept normalized; the key is the path without its extension,
	/// folders in reverse order ("Assets/Robots/R01.prefab" gives "r01/robots/assets"), so that a
	/// prefix search on the key finds an asset by its name or by any tail of its path.
	/// </summary>
	public class AssetEntry
	{
		public readonly string assetKey;
		public readonly string assetPath;
		public readonly string assetType;
		public readonly string expectedBundleName;
		public readonly string actualBundleName;

		public AssetEntry(string assetPath, string assetType, string expectedBundleName, string actualBundleName)
		{
			this.assetPath = NormalizeAssetPath(assetPath);
			this.assetType = NormalizeAssetType(assetType);
			this.expectedBundleName = NormalizeAssetBundleName(expectedBundleName);
			this.actualBundleName = NormalizeAssetBundleName(actualBundleName ?? expectedBundleName);
			assetKey = ConvertNormalizedAssetPathToIndexKey(this.assetPath);
		}

		/// <summary>
		/// Forward slashes, no slash at either end, lower case: "Assets\Robots\R01.prefab" gives
		/// "assets/robots/r01.prefab".
		/// </summary>
		public static string NormalizeAssetPath(string assetPath)
		{
			return (assetPath ?? string.Empty).Trim().Replace('\\', '/').Trim('/').ToLowerInvariant();
		}

		/// <summary>
		/// The full name of the type, as Type.FullName writes it; none gives an empty string.
		/// </summary>
		public static string NormalizeAssetType(string assetType)
		{
			return (assetType ?? string.Empty).Trim();
		}

		/// <summary>
		/// Bundle names are lower case with forward slashes, as the engine writes them.
		/// </summary>
		public static string NormalizeAssetBundleName(string assetBundleName)
		{
			return (assetBundleName ?? string.Empty).Trim().Replace('\\', '/').ToLowerInvariant();
		}

		public static string ConvertNormalizedAssetPathToIndexKey(string normalizedAssetPath)
		{
			var directory = Path.GetDirectoryName(normalizedAssetPath);
			var name = Path.GetFileNameWithoutExtension(normalizedAssetPath);
			var withoutExtension = string.IsNullOrEmpty(directory) ? name : directory.Replace('\\', '/') + "/" + name;
			return string.Join("/", withoutExtension.Split('/').Reverse().ToArray());
		}

		/// <summary>
		/// Writes path, type, expected bundle and actual bundle; the key is rebuilt when read.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(assetPath);
			writer.Write(assetType);
			writer.Write(expectedBundleName);
			writer.Write(actualBundleName);
		}

		public static AssetEntry Deserialize(BinaryReader reader)
		{
			var assetPath = reader.ReadString();
			var assetType = reader.ReadString();
			var expectedBundleName = reader.ReadString();
			var actualBundleName = reader.ReadString();
			return new AssetEntry(assetPath, assetType, expectedBundleName, actualBundleName);
		}

		public override string ToString()
		{
			return string.Format("{0} ({1}) in {2}", assetPath, assetType, actualBundleName);
		}
	}
}
