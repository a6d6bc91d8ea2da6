/*
 * Robot skill that adds icon settings, an int gauge value and a query returning primary targets
 * for a simulation.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.FX;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public interface IRobotSkill : ISkill
    {

        string HexagonIcon { get; }

        bool RotateIcon { get; }

        int Gauge { get; }

        IEnumerable<ParticipantRef> GetPrimaryTargets(IBattleSimulation simulation);
    }
}
