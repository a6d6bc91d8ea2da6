/*
 * Holds the data for one battle: its stage id, a PvP flag, an environment id, a grid, the player
 * team, its waves and a seed.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    public class BattleModel
    {
        public string stageId;

        public bool isPvP;

        public int environmentId;

        public GridDefinition grid;

        public Team playerTeam;

        public BattleWave[] waves;

        public int seed;
    }
}
