/*
 * Copies the stat fields of one master-data CoreModule into a snapshot keyed by the module's id,
 * which StatsBoost then adds up over several modules. The decimal stats are cast to float and the
 * whole-number stats stay int. The values are set only in the constructor.
 */
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Stats
{
    /// <summary>
    /// The stat bonuses one core module gives the robot it is fitted to.
    /// </summary>
    public class CoreModuleStats : EquipmentStats
    {
        /// <summary>
        /// cm must not be null, because its Id is read before the constructor body runs.
        /// </summary>
        public CoreModuleStats(CoreModule cm) : base(cm.Id)
        {
            Hp = cm.Hp;
            Attack = (float)cm.Attack;
            Defense = (float)cm.Defense;
            Agility = (float)cm.Agility;
            AttackRange = cm.AttackRange;
            Mobility = cm.Mobility;
            CriticalRate = (float)cm.CriticalRate;
            CriticalMultiplier = (float)cm.CriticalMultiplier;
            InitSkillGauge = cm.InitSkillGauge;
        }

        public int Hp { get; private set; }
        public float Attack { get; private set; }
        public float Defense { get; private set; }
        public float Agility { get; private set; }
        public int AttackRange { get; private set; }
        public int Mobility { get; private set; }
        public float CriticalRate { get; private set; }
        public float CriticalMultiplier { get; private set; }
        public int InitSkillGauge { get; private set; }
    }
}
