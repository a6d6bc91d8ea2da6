/*
 * Answers status questions about a battle participant by asking its ISkillEffectManager component
 * whether any active effect carries a given flag, and works out which team a participant
 * effectively fights for. Each status check has two forms: one resolves a ParticipantRef through
 * the simulation and forwards to the other, which takes the participant object. A participant the
 * simulation cannot find, or one without an effect manager component, counts as not having the
 * status. GetEffectiveTeamID builds on IsCharmed, so charm moves a participant between teams 0 and
 * 1.
 */
namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public class SkillEffectChecker
    {
        /// <summary>
        /// A null result here reaches the checks below, which then report false rather than
        /// throwing.
        /// </summary>
        private static IBattleParticipant GetParticipant(ParticipantRef participant, IBattleSimulation simulation)
            => simulation.GetParticipant(participant);

        public static bool IsStunned(ParticipantRef participant, IBattleSimulation simulation)
            => IsStunned(GetParticipant(participant, simulation));

        public static bool IsStunned(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            // With SkillEffectManager as the component, IsAnyActive matches an unexpired effect
            // whose Flags share any bit with the requested flag.
            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.Stun);
        }

        public static bool IsSilenced(ParticipantRef participant, IBattleSimulation simulation)
            => IsSilenced(GetParticipant(participant, simulation));

        public static bool IsSilenced(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.Silence);
        }

        public static bool IsHealBlocked(ParticipantRef participant, IBattleSimulation simulation)
            => IsHealBlocked(GetParticipant(participant, simulation));

        public static bool IsHealBlocked(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.HealBlock);
        }

        public static bool IsCharmed(ParticipantRef participant, IBattleSimulation simulation)
            => IsCharmed(GetParticipant(participant, simulation));

        public static bool IsCharmed(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.Charm);
        }

        public static bool IsBeingHealed(ParticipantRef participant, IBattleSimulation simulation)
            => IsBeingHealed(GetParticipant(participant, simulation));

        /// <summary>
        /// Only effects flagged HealOverTime count here, and DamageOverTime in IsBeingDamaged
        /// below.
        /// </summary>
        public static bool IsBeingHealed(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.HealOverTime);
        }

        public static bool IsBeingDamaged(ParticipantRef participant, IBattleSimulation simulation)
            => IsBeingDamaged(GetParticipant(participant, simulation));

        public static bool IsBeingDamaged(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.DamageOverTime);
        }

        public static bool HasShield(ParticipantRef participant, IBattleSimulation simulation)
            => HasShield(GetParticipant(participant, simulation));

        public static bool HasShield(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.Shield);
        }

        public static bool IsBuffed(ParticipantRef participant, IBattleSimulation simulation)
            => IsBuffed(GetParticipant(participant, simulation));

        public static bool IsBuffed(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.Buff);
        }

        public static bool IsDebuffed(ParticipantRef participant, IBattleSimulation simulation)
            => IsDebuffed(GetParticipant(participant, simulation));

        public static bool IsDebuffed(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return false;
            }

            var skillEffectManager = participant.GetComponent<ISkillEffectManager>();

            return skillEffectManager != null
                && skillEffectManager.IsAnyActive(SkillEffectFlags.Debuff);
        }

        /// <summary>
        /// When the simulation cannot resolve the reference, the team stored in the reference is
        /// returned as is, so charm cannot be applied.
        /// </summary>
        public static int GetEffectiveTeamID(ParticipantRef participantRef, IBattleSimulation simulation)
        {
            var participant = GetParticipant(participantRef, simulation);

            if (participant == null)
            {
                return participantRef.teamId;
            }

            return GetEffectiveTeamID(participant);
        }

        /// <summary>
        /// Charm swaps 0 and 1, e.g. a charmed participant on team 1 fights for 0; a charmed
        /// participant on any other team throws, and an uncharmed one keeps its TeamID.
        /// </summary>
        public static int GetEffectiveTeamID(IBattleParticipant participant)
        {
            if (IsCharmed(participant))
            {
                if (participant.TeamID == 0) // TeamID.Player
                {
                    return 1; // TeamID.Enemy
                }
                else if (participant.TeamID == 1) // TeamID.Enemy
                {
                    return 0; // TeamID.Player
                }
                else
                {
                    throw new System.Exception($"Unexpected TeamID other than Player or Enemy {participant.TeamID}");
                }
            }
            else
            {
                return participant.TeamID;
            }
        }
    }
}
