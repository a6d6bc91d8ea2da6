using System.Collections.Generic;
using System.IO;

using ICSharpCode.SharpZipLib.GZip;

namespace BridaFen.DownloadModule {
    /// <summary>
    /// File cache index read from a binary file: the entry count, then each file name (without
    /// extension) followed by its checksum, as Checksum.Serialize writes it. The file may be gzipped.
    /// </summary>
    public class BinaryFileCacheIndex : IFileCacheIndex {
        readonly Dictionary<string, Checksum> _entries;

        public BinaryFileCacheIndex(IDictionary<string, Checksum> entries) {
            _entries = new Dictionary<string, Checksum>(entries);
        }

        public bool Contains(string fileName, Checksum checksum) {
            Checksum cached;
            return _entries.TryGetValue(fileName, out cached) && cached == checksum;
        }

        public void Serialize(BinaryWriter writer) {
            writer.Write(_entries.Count);
            foreach (var entry in _entries) {
                writer.Write(entry.Key);
                entry.Value.Serialize(writer);
            }
        }

        public static BinaryFileCacheIndex Deserialize(BinaryReader reader) {
            var entries = new Dictionary<string, Checksum>();
            for (int i = reader.ReadInt32(); i > 0; --i) {
                var fileName = reader.ReadString();
                entries[fileName] = Checksum.Deserialize(reader);
            }
            return new BinaryFileCacheIndex(entries);
        }

        public static class Factory {
            /// <summary>
            /// The reader is disposed on return, which also closes the caller's stream.
            /// </summary>
            public static BinaryFileCacheIndex Create(Stream stream, bool compressed) {
                if (compressed) {
                    using (var gzip = new GZipInputStream(stream))
                    using (var reader = new BinaryReader(gzip)) {
                        return Deserialize(reader);
                    }
                }

                using (var reader = new BinaryReader(stream)) {
                    return Deserialize(reader);
                }
            }
        }
    }
}
