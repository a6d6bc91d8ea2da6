/*
 * Filters a simulation's participants by team ID, either the given team or every other team,
 * leaving out dead participants unless includeDead is true. A null simulation yields an empty
 * array.
 */
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Battle
{
    public static class IBattleSimulation_Extension
    {
        /// <summary>
        /// 指定したチームの参加者を取得します。
        /// </summary>
        /// <param name="includeDead">死んでいる参加者も取得するかどうか</param>
        public static IEnumerable<IBattleParticipant> GetTeam(this IBattleSimulation self, int teamId, bool includeDead = false)
        {
            if (self == null)
                return new IBattleParticipant[0];

            // Where is deferred, so the team and death checks run when the result is enumerated,
            // not at this call.
            return self.GetParticipants()
                .Where(p => p.TeamID == teamId
                    && (!p.IsDead || includeDead != false));
        }

        /// <summary>
        /// 指定したチーム以外の参加者を取得します。
        /// </summary>
        /// <param name="includeDead">死んでいる参加者も取得するかどうか</param>
        public static IEnumerable<IBattleParticipant> GetOpponentTeam(this IBattleSimulation self, int teamId, bool includeDead = false)
        {
            if (self == null)
                return new IBattleParticipant[0];

            // Every participant whose TeamID differs counts as an opponent, so with three teams
            // both others are returned.
            return self.GetParticipants()
                .Where(p => p.TeamID != teamId
                    && (!p.IsDead || includeDead != false));
        }
    }
}
