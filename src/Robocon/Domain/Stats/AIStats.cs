using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Stats
{
    /// <summary>
    /// Stats of an AI chip, read from its master data.
    /// </summary>
    public class AIStats
    {
        public AIStats(AIChip chip)
        {
            Chip = chip;
        }

        public AIChip Chip { get; private set; }
    }
}
