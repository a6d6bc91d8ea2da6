/*
 * A stat whose value type is a comparable struct and which exposes a filter sequence.
 */
using System;

namespace BridaFen.Robocon.Domain.Battle.Stats
{
    public interface IMutableStat<T> : IStat<T> where T : struct, IComparable<T>
    {

        StatFilterSequence<T> Filters { get; }
    }
}
