/*
 * Orders cell coordinates by column and then by row, and supplies equality and hashing, through
 * one shared instance that both sorted and hashed collections can use.
 */
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public class CellComparer : IComparer<CellCoordinates>, IEqualityComparer<CellCoordinates>
    {
        private CellComparer()
        {
        }

        public static readonly CellComparer Default = new CellComparer();

        /// <summary>
        /// The column decides first and the row only breaks ties, so (1,5) sorts before (2,0).
        /// </summary>
        public int Compare(CellCoordinates a, CellCoordinates b)
        {
            var c = a.Column.CompareTo(b.Column);
            if (c == 0)
            {
                c = a.Row.CompareTo(b.Row);
            }

            return c;
        }

        public int GetHashCode(CellCoordinates cell)
        {
            return cell.GetHashCode();
        }

        public bool Equals(CellCoordinates a, CellCoordinates b)
        {
            return a.Equals(b);
        }
    }
}
