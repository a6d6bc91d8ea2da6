/*
 * Holds the per-cell state of a grid: fixed layout data plus the current occupant, which is the
 * only field that can change after construction. Clone makes a shallow copy through the private
 * copy constructor, so the copy keeps the same occupant.
 */
using System;

namespace BridaFen.Robocon.Domain.Battle.ATB.Internal
{
    public class CellData : ICloneable
    {
        public readonly CellType type;
        public readonly string prefab;
        public readonly int spawnPointTeamId;
        public readonly int slotId;
        public ParticipantRef occupant;

        public CellData(CellType type, int spawnPointTeamId = -1, int slotId = -1) : this(type, null, spawnPointTeamId, slotId)
        {
        }

        public CellData(CellDefinition definition) : this(definition.type, definition.prefab, definition.spawnPointTeamId, definition.slotId)
        {
        }

        public CellData(CellType type, string prefab, int spawnPointTeamId = -1, int slotId = -1)
        {
            this.type = type;
            this.prefab = prefab;
            this.spawnPointTeamId = spawnPointTeamId;
            this.slotId = slotId;
            // Every new cell starts unoccupied. When spawnPointTeamId and slotId are not given,
            // they default to -1.
            this.occupant = ParticipantRef.Null;
        }

        private CellData(CellData other)
        {
            this.type = other.type;
            this.prefab = other.prefab;
            this.spawnPointTeamId = other.spawnPointTeamId;
            this.slotId = other.slotId;
            this.occupant = other.occupant;
        }

        public object Clone()
        {
            return new CellData(this);
        }
    }
}
