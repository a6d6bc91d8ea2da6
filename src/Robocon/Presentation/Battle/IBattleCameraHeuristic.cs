/*
 * Inspectable, named camera heuristic with a weighted config. It is set up with robots, torn down,
 * and asked for a float weight array given living flags and a focus.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.DiagnosticModule;

namespace BridaFen.Robocon.Presentation.Battle
{
    public interface IBattleCameraHeuristic : IInspectable
    {
        String Name { get; }

        IBattleCameraHeuristicConfig Config { get; }

        void Setup(IBattleParticipant[] robots);

        void Teardown();

        float[] ComputeWeights(bool[] livings, IBattleParticipant focus);
    }
}
