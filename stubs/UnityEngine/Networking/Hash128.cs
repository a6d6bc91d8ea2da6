// Part of the engine stand-in: Hash128, a 128-bit hash written as 32 hex digits.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// ToString writes the four parts as 8 lowercase hex digits each, and Parse reads them back,
    /// padding short text with zeros. For example, Parse("ab") gives a first part of 0xab000000.
    /// CompareTo orders hashes by that fixed-width text.
    /// </summary>
    public struct Hash128 : IEquatable<Hash128>, IComparable<Hash128>
    {
        readonly uint m_U32_0, m_U32_1, m_U32_2, m_U32_3;

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            m_U32_0 = u32_0;
            m_U32_1 = u32_1;
            m_U32_2 = u32_2;
            m_U32_3 = u32_3;
        }

        public bool isValid { get { return m_U32_0 != 0 || m_U32_1 != 0 || m_U32_2 != 0 || m_U32_3 != 0; } }

        /// <summary>Reads the 32 hex digits that ToString writes; a shorter text is padded with zeros.</summary>
        public static Hash128 Parse(string hashString)
        {
            var hex = (hashString ?? "").Trim().PadRight(32, '0');
            return new Hash128(Part(hex, 0), Part(hex, 8), Part(hex, 16), Part(hex, 24));
        }

        static uint Part(string hex, int start) { return uint.Parse(hex.Substring(start, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture); }

        public override string ToString() { return string.Format("{0:x8}{1:x8}{2:x8}{3:x8}", m_U32_0, m_U32_1, m_U32_2, m_U32_3); }

        public bool Equals(Hash128 other) { return m_U32_0 == other.m_U32_0 && m_U32_1 == other.m_U32_1 && m_U32_2 == other.m_U32_2 && m_U32_3 == other.m_U32_3; }
        public override bool Equals(object obj) { return obj is Hash128 && Equals((Hash128)obj); }
        public override int GetHashCode() { return (int)(m_U32_0 ^ m_U32_1 ^ m_U32_2 ^ m_U32_3); }

        public int CompareTo(Hash128 rhs) { return string.CompareOrdinal(ToString(), rhs.ToString()); }

        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
        public static bool operator <(Hash128 a, Hash128 b) { return a.CompareTo(b) < 0; }
        public static bool operator >(Hash128 a, Hash128 b) { return a.CompareTo(b) > 0; }
    }
}
