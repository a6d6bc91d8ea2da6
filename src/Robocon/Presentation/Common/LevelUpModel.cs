using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {

    /// <summary>
    /// Summary of one level-up, always for exactly one level; IsEmpty is always false, so views
    /// draw it even before SetModel.
    /// </summary>
    public class LevelUpModel : MonoEventModel<LevelUpModel> {

        /// <summary>
        /// Gamer model
        /// </summary>
        /// <value>The gamer model.</value>
        public BridaFen.Robocon.Domain.Model.Gamer GamerModel { get; private set; }

        /// <summary>
        /// The player current level.
        /// </summary>
        public int CurrentPlayerLevel { get; private set; }

        /// <summary>
        /// The player previous level.
        /// </summary>
        public int PreviousPlayerLevel { get; private set;  }

        /// <summary>
        /// The player difference level.
        /// </summary>
        public int DifferencePlayerLevel { get; private set; }

        /// <summary>
        /// The player robot max level.
        /// </summary>
        public int MaxRobotLevel { get; private set; }

        /// <summary>
        /// The player previous robot max level.
        /// </summary>
        public int PreviousMaxRobotLevel { get; private set; }

        /// <summary>
        /// The player difference robot max level.
        /// </summary>
        public int DifferenceMaxRobotLevel { get; private set; }

        /// <summary>
        /// The player current max energy.
        /// </summary>
        public int CurrentMaxEnergy { get; private set; }

        /// <summary>
        /// The player previous max energy.
        /// </summary>
        public int PreviousMaxEnergy { get; private set; }

        /// <summary>
        /// The player difference max energy.
        /// </summary>
        public int DifferenceMaxEnergy { get; private set; }

        /// <summary>
        /// The player bonus energy.
        /// </summary>
        public int BonusEnergy { get; private set; }

        public int ArenaBonusEnergy { get; private set; }

        public override bool IsEmpty {
            get {
                return false;
            }
        }

        /// <summary>
        /// Previous values are computed from the XP required for the level below, not from stored
        /// history.
        /// </summary>
        public void SetModel(BridaFen.Robocon.Domain.Model.Gamer gamer) {
            this.GamerModel = gamer;
            CurrentPlayerLevel = gamer.CurrentLevel;
            // The level difference is fixed at 1, even if the player gained several levels at
            // once.
            PreviousPlayerLevel = CurrentPlayerLevel - 1;
            DifferencePlayerLevel = 1;


            MaxRobotLevel = PlayerLevel.GetMaxRobotLevelFromXp (gamer.Xp);
            PreviousMaxRobotLevel = PlayerLevel.GetMaxRobotLevelFromXp (PlayerLevel.GetXpForLevel(gamer.CurrentLevel - 1));
            DifferenceMaxRobotLevel = MaxRobotLevel - PreviousMaxRobotLevel;

            CurrentMaxEnergy = PlayerLevel.GetMaxEnergyForXp (gamer.Xp);
            PreviousMaxEnergy = PlayerLevel.GetMaxEnergyForXp (PlayerLevel.GetXpForLevel(gamer.CurrentLevel - 1));
            DifferenceMaxEnergy = CurrentMaxEnergy - PreviousMaxEnergy;

            // Both bonuses come from key-value settings and default to 0 when a key is missing.
            BonusEnergy = KeyValue.GetIntValue ("campaign_energy_recharged_by_player_level_up", 0);

            ArenaBonusEnergy = KeyValue.GetIntValue("arena_energy_recharged_by_player_level_up", 0);

            RaiseEvent (this);
        }
    }
}
