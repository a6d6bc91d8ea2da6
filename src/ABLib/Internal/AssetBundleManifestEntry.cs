using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BridaFen.ABLib.Internal
{
	/// <summary>
	/// One bundle of the manifest: its name, CRC, size in bytes and the names of the bundles it
	/// depends on directly.
	/// </summary>
	public class AssetBundleManifestEntry
	{
		public readonly string name;
		public readonly uint crc;
		public readonly uint size;
		readonly string[] _dependencyNames;

		public AssetBundleManifestEntry(string name, uint crc, uint size, IEnumerable<string> dependencyNames)
		{
			this.name = name;
			this.crc = crc;
			this.size = size;
			_dependencyNames = dependencyNames == null ? new string[0] : dependencyNames.ToArray();
		}

		public IEnumerable<string> DependencyNames
		{
			get { return _dependencyNames; }
		}

		/// <summary>
		/// Layout: name, CRC, size, the dependency count, then each dependency name.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(name);
			writer.Write(crc);
			writer.Write(size);
			writer.Write(_dependencyNames.Length);
			foreach (var dependency in _dependencyNames)
			{
				writer.Write(dependency);
			}
		}

		public static AssetBundleManifestEntry Deserialize(BinaryReader reader)
		{
			var name = reader.ReadString();
			var crc = reader.ReadUInt32();
			var size = reader.ReadUInt32();
			var dependencies = new string[reader.ReadInt32()];
			for (var i = 0; i < dependencies.Length; ++i)
			{
				dependencies[i] = reader.ReadString();
			}
			return new AssetBundleManifestEntry(name, crc, size, dependencies);
		}
	}
}
