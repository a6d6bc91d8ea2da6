using System;

namespace BridaFen
{
    /// <summary>
    /// Marks a class, field or property for the diagnostic inspector; a marker only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class InspectAttribute : Attribute
    {
    }
}
