// Stand-in replacement of the Apache Thrift C# runtime, written from the Thrift protocol specification.
using System.Collections.Generic;

namespace Thrift.Collections
{
    /// <summary>
    /// The set type of the generated code. The game imports Thrift.Collections without using a type
    /// from it, and the namespace exists only through a type, so this is kept as a plain HashSet.
    /// </summary>
    public class THashSet<T> : HashSet<T>
    {
    }
}
