using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    /// <summary>
    /// Container-class for battle setup.
    /// </summary>
    [System.Serializable]
    public class DebugBattle 
    {
        /// <summary>
        /// Start the battle automatically after loading?
        /// </summary>
        [HideInInspector]
        public bool runNow = false;

        /// <summary>
        /// BAttlefield to fight on.
        /// </summary>
        [BattlefieldIdField]
        public int battlefieldId;

        /// <summary>
        /// Battlefield-setting in the RaceDetailCanvases-Scene is different from the specific battlefields.
        /// </summary>
        [EnvironmentIdField]
        public int environmentOverride;

        /// <summary>
        /// Player's robot
        /// </summary>
        public DebugTeam playerTeam;

        /// <summary>
        /// Player's opponent robot and associated strategy.
        /// </summary>
        public DebugTeam enemyTeam;

        /// <summary>
        /// The wave (grid layout) of this battle.
        /// </summary>
        public TextAsset grid;

        // these values should already be defined in MasterData.Battlefield, which is where they are actually taken from in production

        /// <summary>
        /// Maximum amount of time allowed to complete the wave (seconds).
        /// </summary>
        public int waveTimeLimit = 90;

        /// <summary>
        /// Seed-value for Battle's RNG.
        /// </summary>
        public int seed = 0;


    }
}
