using System;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// A set of cells around an origin, such as a skill's area or a whole grid. Patterns are never
    /// changed: Translate and Rotate return new ones.
    /// </summary>
    public class CellPattern : IEquatable<CellPattern>
    {
        public readonly CellCoordinates[] cells;
        public readonly CellCoordinates origin;

        public CellPattern(IEnumerable<CellCoordinates> cells)
            : this(cells, CellCoordinates.zero)
        {
        }

        public CellPattern(IEnumerable<CellCoordinates> cells, CellCoordinates origin)
        {
            if (cells == null)
                throw new ArgumentNullException("cells");
            this.cells = cells.ToArray();
            this.origin = origin;
        }

        /// <summary>
        /// Every cell at most radius steps from zero; radius 1 gives 7 cells.
        /// </summary>
        public static CellPattern Hex(int radius)
        {
            var cells = new List<CellCoordinates>();
            for (int q = -radius; q <= radius; q++)
            {
                int rMin = Math.Max(-radius, -q - radius);
                int rMax = Math.Min(radius, -q + radius);
                for (int r = rMin; r <= rMax; r++)
                    cells.Add(new CellCoordinates(new AxialCoordinates(q, r)));
            }
            return new CellPattern(cells);
        }

        /// <summary>
        /// Rows by columns cells centred on zero: 11 rows run from -5 to 5, 7 columns from -3 to
        /// 3.
        /// </summary>
        public static CellPattern Square(int rows, int cols)
        {
            var cells = new List<CellCoordinates>(rows * cols);
            int firstRow = -(rows / 2);
            int firstColumn = -(cols / 2);
            for (int column = firstColumn; column < firstColumn + cols; column++)
                for (int row = firstRow; row < firstRow + rows; row++)
                    cells.Add(new CellCoordinates(column, row));
            return new CellPattern(cells);
        }

        /// <summary>
        /// Moves the cells and the origin by the given cell.
        /// </summary>
        public CellPattern Translate(CellCoordinates translation)
        {
            return new CellPattern(cells.Select(c => c + translation), origin + translation);
        }

        /// <summary>
        /// Turns the cells around the origin by the nearest multiple of 60 degrees, clockwise seen
        /// from above as a positive yaw: the cell in front, at (0, 1), goes to (1, 1) for 60.
        /// </summary>
        public CellPattern Rotate(float degrees)
        {
            int steps = (int)Math.Round(degrees / 60f);
            steps = ((steps % 6) + 6) % 6;
            if (steps == 0)
                return this;

            return new CellPattern(cells.Select(c => RotateAround(c, origin, steps)), origin);
        }

        private static CellCoordinates RotateAround(CellCoordinates cell, CellCoordinates center, int steps)
        {
            var relative = (cell - center).Cube;
            int x = relative.x, y = relative.y, z = relative.z;
            for (int i = 0; i < steps; i++)
            {
                // One sixth of a turn clockwise.
                int nx = -y, ny = -z, nz = -x;
                x = nx;
                y = ny;
                z = nz;
            }
            return new CellCoordinates(new CubeCoordinates(x, y, z)) + center;
        }

        public bool Equals(CellPattern other)
        {
            if (ReferenceEquals(this, other))
                return true;
            if (ReferenceEquals(other, null))
                return false;
            return origin == other.origin && cells.SequenceEqual(other.cells);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CellPattern);
        }

        public override int GetHashCode()
        {
            return cells.Aggregate(origin.GetHashCode(), (hash, c) => hash * 31 + c.GetHashCode());
        }

        public override string ToString()
        {
            return string.Format("{{{0}}} @ {1}", string.Join(" ", cells.Select(c => c.ToString()).ToArray()), origin);
        }
    }
}
