/*
 * Identifies content by a Unity Hash128, an int version and a uint CRC, any of which may stay at
 * default. Values are equal only when all three fields match, convert implicitly to and from
 * Hash128 and uint, and round-trip through BinaryWriter/BinaryReader as a string, an int and a
 * uint in that order.
 */
using UnityEngine;
using System;
using System.IO;

namespace BridaFen.DownloadModule {
    public struct Checksum : IEquatable<Checksum> {

        public readonly Hash128 hash;
        public readonly int version;
        public readonly uint crc;

        public Checksum(Hash128 hash) {
            this.hash = hash;
            this.version = 0;
            this.crc = 0;
        }

        /// <summary>
        /// The CRC bits also become the version: in an unchecked context crc 0xFFFFFFFF gives
        /// version -1.
        /// </summary>
        public Checksum(uint crc)
        : this((int)crc, crc) {
        }

        public Checksum(int version, uint crc)
        : this(new Hash128(), version, crc) {
        }

        public Checksum(Hash128 hash, int version, uint crc) {
            this.hash = hash;
            this.version = version;
            this.crc = crc;
        }

        public void Serialize(BinaryWriter writer) {
            // A default hash is written as an empty string, which Deserialize maps back to the
            // default; the write order must match Deserialize.
            writer.Write(!hash.Equals(default(Hash128)) ? hash.ToString() : string.Empty);
            writer.Write(version);
            writer.Write(crc);
        }

        public static Checksum Deserialize(BinaryReader reader) {
            string hash = reader.ReadString();
            int version = reader.ReadInt32();
            uint crc = reader.ReadUInt32();
            return new Checksum(
                string.IsNullOrEmpty(hash) ? (Hash128)default(Hash128) : Hash128.Parse(hash),
                version,
                crc);
        }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (!(obj is Checksum)) return false;
            var other = (Checksum)obj;
            return hash.Equals(other.hash) && this.version == other.version && crc == other.crc;
        }

        public bool Equals(Checksum checksum) {
            return this.hash.Equals(checksum.hash) && this.version == checksum.version && crc == checksum.crc;
        }

        public override int GetHashCode() {
            // XOR of the three field hashes, so values that Equals and == treat as equal always
            // hash alike.
            return hash.GetHashCode() ^ version.GetHashCode() ^ crc.GetHashCode();
        }

        public override string ToString() {
            // A nonzero CRC prints as uppercase hex, e.g. 255 gives FF; otherwise the hash text is
            // used.
            if (crc != 0) {
                return crc.ToString("X");
            }
            return hash.ToString();
        }

        public static implicit operator Checksum(Hash128 hash) {
            return new Checksum(hash);
        }

        public static implicit operator Hash128(Checksum checksum) {
            return checksum.hash;
        }

        /// <summary>
        /// Goes through Checksum(uint), so the version is also set from the CRC.
        /// </summary>
        public static implicit operator Checksum(uint crc) {
            return new Checksum(crc);
        }

        public static implicit operator uint(Checksum checksum) {
            return checksum.crc;
        }

        public static bool operator ==(Checksum a, Checksum b) {
            return a.hash.Equals(b.hash) && a.version == b.version && a.crc == b.crc;
        }

        public static bool operator !=(Checksum a, Checksum b) {
            return !(a == b);
        }
    }

}
