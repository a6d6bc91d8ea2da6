/*
 * Summarises a finished battle from its player team and waves. The constructor copies the player's
 * robots, the enemies of every wave and all participants into read-only lists, counts kills and
 * losses unless the outcome is a forfeit, and sums the time of every wave. The stage and arena
 * response fields are public and are not set by the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Domain.Battle
{
    public class BattleResult
    {
        public readonly BattleResultType type;
        public readonly int kills;
        public readonly int kia;
        public readonly int timeElapsed;
        public readonly IList<IBattleParticipant> playerRobots;
        public readonly IList<IBattleParticipant> allRobots;
        public readonly IList<IBattleParticipant> enemyRobots;

        public readonly Dictionary<int, int> PlayerUsedSkills = new Dictionary<int, int>();

        public StageResultResponse stageResult;
        public ArenaBattleEndResponse arenaResult;

        public BattleResult(Battle battle, BattleResultType outcome)
        {
            type = outcome;

            Team playerTeam = battle.PlayerTeam;
            IEnumerable<IBattleParticipant> playerParticipants = playerTeam.Participants;
            playerRobots = playerParticipants.ToList().AsReadOnly();

            IEnumerable<BattleWave> waves = battle.Waves;
            // Enemies are taken as teams[1] of each wave; the HashSet drops a robot that appears
            // in more than one wave, so it is listed once.
            var enemyParticipants = waves.Aggregate(
                new HashSet<IBattleParticipant>(),
                (aggregate, wave) => { aggregate.UnionWith(wave.teams[1].Participants); return aggregate; });
            enemyRobots = enemyParticipants.ToList().AsReadOnly();

            var allParticipants = waves.Aggregate(
                new HashSet<IBattleParticipant>(),
                (aggregate, wave) => { aggregate.UnionWith(wave.Participants); return aggregate; });
            allRobots = allParticipants.ToList().AsReadOnly();

            if (type == BattleResultType.Forfeit)
            {
                kills = 0;
                kia = 0;
            }
            else
            {
                // Kills are the dead members of every non-player team in every wave, e.g. two
                // waves with 3 and 2 fallen enemies give 5; this counts per wave and is not
                // deduplicated like enemyRobots.
                kills = waves.Sum(w => w.teams.Where(t => t != battle.PlayerTeam).Sum(t => t.Participants.Except(t.LivingParticipants).Count()));
                kia = playerParticipants.Except(playerTeam.LivingParticipants).Count();
            }

            // Wave times are floats and the sum is truncated, so 12.4 s and 7.9 s give 20.
            timeElapsed = (int)battle.Waves.Sum(w => w.TimeElapsed);
            // Replaces the empty dictionary from the field initializer with the battle's own
            // dictionary instance.
            PlayerUsedSkills = battle.PlayerUsedSkills;
        }
    }
}
