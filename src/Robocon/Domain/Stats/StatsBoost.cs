/*
 * Keeps running stat totals that start at zero and grow through AddStats, one module at a time.
 * Because every call only adds, fitting the same modules in any order gives the same totals. No
 * method takes a module's bonus back out, so removing a module means building a new boost.
 */
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Stats
{
    /// <summary>
    /// Stat bonuses summed over core modules, added on top of a robot's base stats. A new boost
    /// adds nothing.
    /// </summary>
    public class StatsBoost
    {
        public int Hp { get; private set; }
        public float Attack { get; private set; }
        public float Defense { get; private set; }
        public float Agility { get; private set; }
        public int AttackRange { get; private set; }
        public int Mobility { get; private set; }
        public float CriticalRate { get; private set; }
        public float CriticalMultiplier { get; private set; }
        public int InitSkillGauge { get; private set; }

        /// <summary>
        /// Wraps the raw master-data entry so both overloads add through the same summing path.
        /// </summary>
        public void AddStats(CoreModule coreModule)
        {
            AddStats(new CoreModuleStats(coreModule));
        }

        public void AddStats(CoreModuleStats stats)
        {
            // Nothing checks for duplicates, so adding the same module twice counts its bonuses
            // twice.
            Hp += stats.Hp;
            Attack += stats.Attack;
            Defense += stats.Defense;
            Agility += stats.Agility;
            AttackRange += stats.AttackRange;
            Mobility += stats.Mobility;
            CriticalRate += stats.CriticalRate;
            CriticalMultiplier += stats.CriticalMultiplier;
            InitSkillGauge += stats.InitSkillGauge;
        }
    }
}
