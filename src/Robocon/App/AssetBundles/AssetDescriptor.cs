/*
 * Identifies an asset by its bundle name plus asset name, with value equality so two descriptors
 * built from the same strings compare equal and hash alike, letting the struct serve as a
 * dictionary or set key.
 */
using UnityEngine;

namespace BridaFen.Robocon.App.AssetBundles
{
    public struct AssetDescriptor
    {
        public readonly string bundleName;

        public readonly string assetName;

        public AssetDescriptor(string bundleName, string assetName)
        {
            this.bundleName = bundleName;
            this.assetName = assetName;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is AssetDescriptor))
            {
                return false;
            }
            AssetDescriptor assetDefinition = (AssetDescriptor)obj;
            if (assetDefinition == null)
            {
                return false;
            }
            // Both names must match under case-sensitive ordinal comparison, so "UI" and "ui"
            // differ.
            return bundleName == assetDefinition.bundleName && assetName == assetDefinition.assetName;
        }

        public bool Equals(AssetDescriptor definition)
        {
            if (definition == null)
            {
                return false;
            }
            return bundleName == definition.bundleName && assetName == definition.assetName;
        }

        public override int GetHashCode()
        {
            // XOR keeps equal descriptors on equal hashes; swapping the two names yields the same
            // hash, which only causes a collision, never a false match.
            return bundleName.GetHashCode() ^ assetName.GetHashCode();
        }

        public override string ToString()
        {
            // Asset name first, bundle in brackets: ("ui", "button") prints "button [ui]".
            return string.Format("{0} [{1}]", assetName, bundleName);
        }

        public static bool operator ==(AssetDescriptor a, AssetDescriptor b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            // Same field-by-field test as Equals, so == and Equals agree.
            return a.bundleName == b.bundleName && a.assetName == b.assetName;
        }

        public static bool operator !=(AssetDescriptor a, AssetDescriptor b)
        {
            return !(a == b);
        }
    }
}
