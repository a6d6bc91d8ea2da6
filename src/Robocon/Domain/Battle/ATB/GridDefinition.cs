using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// A battlefield's grid as stored in its grid file: the list of its cells.
    /// </summary>
    [DataContract]
    public class GridDefinition
    {
        [DataMember]
        public CellDefinition[] cells;

        /// <summary>
        /// Parameterless form for serializers; yields a grid without cells.
        /// </summary>
        public GridDefinition() : this(new CellDefinition[0])
        {
        }

        public GridDefinition(IEnumerable<CellDefinition> cells)
        {
            this.cells = cells.ToArray();
        }
    }
}
