/*
 * Describes an asset bundle by name and platform, with an optional size, checksum and list of the
 * bundles it depends on. Equality, hashing and the == and != operators all use only name and
 * platform. Size, checksum and dependencies are ignored, so two definitions that differ only in
 * those compare equal and hash alike.
 */
namespace BridaFen.ABLib
{
    public class AssetBundleDefinition
    {
        public readonly string name;
        public readonly string platform;
        public readonly uint size;
        public readonly BridaFen.DownloadModule.Checksum checksum;
        public readonly System.Collections.Generic.IEnumerable<AssetBundleDefinition> dependencies;

        /// <summary>
        /// Size and checksum carry the Optional attribute, so callers may leave them out and get
        /// each type's default value.
        /// </summary>
        public AssetBundleDefinition(string name, string platform, [System.Runtime.InteropServices.Optional] uint size, [System.Runtime.InteropServices.Optional] BridaFen.DownloadModule.Checksum checksum, System.Collections.Generic.IEnumerable<AssetBundleDefinition> dependencies = null)
        {
            this.name = name;
            this.platform = platform;
            this.size = size;
            this.checksum = checksum;
            // A null dependency list becomes an empty array, so callers can enumerate dependencies
            // without a null check.
            this.dependencies = dependencies ?? new AssetBundleDefinition[0];
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            AssetBundleDefinition other = obj as AssetBundleDefinition;
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            return name == other.name && platform == other.platform;
        }

        public bool Equals(AssetBundleDefinition definition)
        {
            if (object.ReferenceEquals(definition, null))
            {
                return false;
            }
            return name == definition.name && platform == definition.platform;
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, so definitions that compare equal
            // always produce the same hash.
            return name.GetHashCode() ^ platform.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("[{0} {1}]", name, platform);
        }

        public static bool operator ==(AssetBundleDefinition a, AssetBundleDefinition b)
        {
            // ReferenceEquals is used instead of == so this operator does not call itself. Two
            // null operands compare equal here.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
            {
                return false;
            }
            return a.name == b.name && a.platform == b.platform;
        }

        public static bool operator !=(AssetBundleDefinition a, AssetBundleDefinition b)
        {
            return !(a == b);
        }
    }
}
