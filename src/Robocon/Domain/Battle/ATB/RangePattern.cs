/*
 * Pairs a cell pattern with its reach, which is the largest distance from the pattern's origin to
 * any of its cells.
 */
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public struct RangePattern
    {
        public readonly CellPattern pattern;
        public readonly int reach;

        public RangePattern(CellPattern pattern)
        {
            this.pattern = pattern;
            // Example: cells at distances 0, 1 and 2 give a reach of 2. An empty cell list makes
            // Max throw.
            this.reach = pattern.cells
                .Select(c => c.GetDistanceTo(pattern.origin))
               .Max();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.pattern, this.reach);
        }
    }
}
