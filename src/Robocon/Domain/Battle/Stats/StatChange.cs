/*
 * previous and current are float even for int stats; a default StatChange has Hp as its stat.
 */
namespace BridaFen.Robocon.Domain.Battle.Stats
{
    public struct StatChange
    {
        public StatType stat;
        public float previous;
        public float current;
        public bool isExpiration;
    }
}
