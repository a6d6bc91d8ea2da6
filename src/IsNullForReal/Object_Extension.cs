/*
 * Reports true when the reference is null or when the object says it equals null.
 */
using System;

namespace BridaFen.IsNullForReal
{
    public static class Object_Extension
    {
        public static bool IsNullOrDestroyed(this System.Object self)
        {
            return self == null || self.Equals (null);
        }
    }
}
