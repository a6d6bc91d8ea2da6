using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// The view range of a robot body at level 1 (Min) and at its highest level (Max), without core
    /// module boosts.
    /// </summary>
    public class RobotBodyStats
    {
        public RobotBodyStats(Robot body)
        {
            RobotStats stats = new RobotStats(body);

            stats.SetSimulatedLevel(1);
            MinViewRange = stats.ViewRange;

            stats.SetSimulatedLevel(stats.LevelMax);
            MaxViewRange = stats.ViewRange;
        }

        public float MinViewRange { get; private set; }
        public float MaxViewRange { get; private set; }
    }
}
