/*
 * Cloneable stat with a value, base value and bonus of type T, and a float multiplier.
 */
using System;

namespace BridaFen.Robocon.Domain.Battle.Stats
{
    public interface IStat<T> : ICloneable
    {
        T Value { get; }

        T BaseValue { get; }

        float Multiplier { get; }

        T Bonus { get; }
    }
}
