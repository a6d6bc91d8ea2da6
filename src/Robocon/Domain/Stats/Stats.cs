/*
 * Holds the id, name, quantity and sell value shared by equipment stats, with a robot module
 * variant that takes its id and name from master data.
 */
using ThriftMasterData;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle.Skills;

namespace BridaFen.Robocon.Domain.Stats
{
    public class RobotModuleStats : EquipmentStats
    {
        public RobotModuleStats(RobotModule rm) : base(rm.Id)
        {
            Name = rm.Name;
        }
    }

    public abstract class EquipmentStats
    {
        /// <summary>
        /// Quantity defaults to 0; neither constructor sets SellValue, so it stays 0 here.
        /// </summary>
        protected EquipmentStats (int id, int quantity = 0)
        {
            this.ID = id;
            this.Quantity = quantity;
        }

        public int ID { get; protected set; }
        public int SellValue { get; protected set; }
        public int Quantity { get; set; }
        public string Name { get; protected set; }
    }
}
