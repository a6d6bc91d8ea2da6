using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// A walk over the grid from its first cell to its last, valid only for the grid version it was
    /// found at.
    /// </summary>
    public struct GridPath
    {
        /// <summary>
        /// No path: no cells and version 0.
        /// </summary>
        public static readonly GridPath Null = default(GridPath);

        public readonly ulong gridVersion;
        public readonly CellCoordinates[] cells;

        public GridPath(ulong gridVersion, CellCoordinates[] cells)
        {
            this.gridVersion = gridVersion;
            this.cells = cells;
        }

        /// <summary>
        /// Number of cells, the start included.
        /// </summary>
        public int Length { get { return cells == null ? 0 : cells.Length; } }

        public static bool operator ==(GridPath a, GridPath b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(GridPath a, GridPath b)
        {
            return !a.Equals(b);
        }

        /// <summary>
        /// Equal when versions match and the cells match one by one.
        /// </summary>
        public bool Equals(GridPath other)
        {
            if (gridVersion != other.gridVersion)
                return false;
            if (ReferenceEquals(cells, other.cells))
                return true;
            if (cells == null || other.cells == null)
                return false;
            return cells.SequenceEqual(other.cells);
        }

        public override bool Equals(object obj)
        {
            return obj is GridPath && Equals((GridPath)obj);
        }

        public override int GetHashCode()
        {
            var hash = gridVersion.GetHashCode();
            if (cells != null)
                foreach (var cell in cells)
                    hash = hash * 31 + cell.GetHashCode();
            return hash;
        }

        public override string ToString()
        {
            if (cells == null)
                return "(null path)";
            return string.Format("v{0} {1}", gridVersion, string.Join(" > ", cells.Select(c => c.ToString()).ToArray()));
        }
    }
}
