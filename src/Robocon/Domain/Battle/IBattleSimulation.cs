using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.FX;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// A battle that turn actions and skills run against: the live battle or a projection of it.
    /// Services a projection cannot offer are null there.
    /// </summary>
    public interface IBattleSimulation
    {
        Team PlayerTeam { get; }

        int PlayerTeamID { get; }

        ISkillService SkillService { get; }

        /// <summary>
        /// Null when the simulation must not roll dice, as in a projection.
        /// </summary>
        IRandomNumberGenerator Random { get; }

        IDamageCalculator DamageCalculator { get; }

        IFXFactory FXFactory { get; }

        IFXPresetRepository FXPresetRepo { get; }

        TurnController TurnController { get; }

        ITurnActionFactory TurnActionFactory { get; }

        IGrid Grid { get; }

        /// <summary>
        /// Seconds of battle time elapsed.
        /// </summary>
        float Time { get; }

        /// <summary>
        /// Every participant of the current wave, the dead included.
        /// </summary>
        IEnumerable<IBattleParticipant> GetParticipants();

        /// <summary>
        /// Null for ParticipantRef.Null.
        /// </summary>
        IBattleParticipant GetParticipant(ParticipantRef participantRef);
    }
}
