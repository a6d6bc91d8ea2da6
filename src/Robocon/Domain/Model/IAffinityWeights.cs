/*
 * Supplies affinity weights as a LightweightMatrixCSharp Matrix.
 */
using LightweightMatrixCSharp;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Domain.Model
{
    public interface IAffinityWeights
    {
        Matrix GetAffinityWeights();
    }
}
