/*
 * Identifies one asset by the bundle that holds it, its name and its path. Equality and hashing
 * use all three. The bundle is compared through AssetBundleDefinition's == operator, so two bundle
 * objects that differ only in size or checksum still count as the same bundle.
 */
namespace BridaFen.ABLib
{
    public class AssetDefinition
    {
        public readonly AssetBundleDefinition bundleDefinition;
        public readonly string assetName;
        public readonly string assetPath;

        public AssetDefinition(AssetBundleDefinition bundleDefinition, string assetName, string assetPath)
        {
            this.bundleDefinition = bundleDefinition;
            this.assetName = assetName;
            this.assetPath = assetPath;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            AssetDefinition other = obj as AssetDefinition;
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // This == calls AssetBundleDefinition's overloaded operator, which compares bundle
            // name and platform rather than references.
            return bundleDefinition == other.bundleDefinition && assetName == other.assetName && assetPath == other.assetPath;
        }

        public bool Equals(AssetDefinition definition)
        {
            if (object.ReferenceEquals(definition, null))
            {
                return false;
            }
            return bundleDefinition == definition.bundleDefinition && assetName == definition.assetName && assetPath == definition.assetPath;
        }

        public override int GetHashCode()
        {
            // Combines the bundle's name-and-platform hash with the asset name and path, so assets
            // that compare equal get the same hash.
            return bundleDefinition.GetHashCode() ^ assetName.GetHashCode() ^ assetPath.GetHashCode();
        }

        public override string ToString()
        {
            // For example, asset "Hero" in bundle "chars" on "Android" formats as "Hero [chars
            // Android]".
            return string.Format("{0} {1}", assetName, bundleDefinition);
        }

        public static bool operator ==(AssetDefinition a, AssetDefinition b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            // This is reached only when the two references differ. If exactly one operand is null,
            // the result is false.
            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
            {
                return false;
            }
            return a.bundleDefinition == b.bundleDefinition && a.assetName == b.assetName && a.assetPath == b.assetPath;
        }

        public static bool operator !=(AssetDefinition a, AssetDefinition b)
        {
            return !(a == b);
        }
    }
}
