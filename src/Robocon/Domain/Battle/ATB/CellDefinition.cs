/*
 * Holds one grid cell's serializable layout: its column and row, a ground type by default, an
 * optional prefab name, and team and slot identifiers that stay -1 when unset.
 */
using System.Runtime.Serialization;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    [DataContract]
    public class CellDefinition
    {
        /// <summary>
        /// Chains to the full constructor, giving a ground cell at column 0, row 0 with no prefab
        /// and team and slot at -1.
        /// </summary>
        public CellDefinition() : this(0, 0)
        {
        }

        [DataMember]
        public int column;

        [DataMember]
        public int row;

        [DataMember]
        public CellType type;

        [DataMember]
        public string prefab;

        [DataMember]
        public int spawnPointTeamId = -1;

        [DataMember]
        public int slotId = -1;

        public CellDefinition(int column, int row, CellType type = CellType.Ground, string prefab = null, int spawnPointTeamId = -1, int slotId = -1)
        {
            this.column = column;
            this.row = row;
            this.type = type;
            this.prefab = prefab;
            this.spawnPointTeamId = spawnPointTeamId;
            this.slotId = slotId;
        }
    }
}
