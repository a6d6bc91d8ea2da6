using System;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// A cell of the hex grid by column and row. Odd columns are shifted half a row toward row 0,
    /// so a cell of an even column touches rows r and r + 1 of the columns beside it, and a cell of
    /// an odd column rows r - 1 and r. Sums and differences are taken in axial coordinates, so they
    /// work as moves on the grid.
    /// </summary>
    [Serializable]
    public struct CellCoordinates : IEquatable<CellCoordinates>
    {
        public static readonly CellCoordinates zero = new CellCoordinates(0, 0);

        private readonly int _column;
        private readonly int _row;

        public CellCoordinates(int column, int row)
        {
            _column = column;
            _row = row;
        }

        public CellCoordinates(AxialCoordinates axial)
        {
            _column = axial.q;
            _row = axial.r + ((axial.q + (axial.q & 1)) >> 1);
        }

        public CellCoordinates(CubeCoordinates cube)
            : this(new AxialCoordinates(cube.x, cube.z))
        {
        }

        public int Column { get { return _column; } }

        public int Row { get { return _row; } }

        /// <summary>
        /// The column and row as they are stored.
        /// </summary>
        public CellCoordinates Offset { get { return this; } }

        public AxialCoordinates Axial
        {
            get { return new AxialCoordinates(_column, _row - ((_column + (_column & 1)) >> 1)); }
        }

        /// <summary>
        /// x is the axial q, z the axial r and y makes the sum 0.
        /// </summary>
        public CubeCoordinates Cube
        {
            get
            {
                var axial = Axial;
                return new CubeCoordinates(axial.q, -axial.q - axial.r, axial.r);
            }
        }

        /// <summary>
        /// Number of steps between the two cells.
        /// </summary>
        public int GetDistanceTo(CellCoordinates other)
        {
            return CubeCoordinates.ManhattanDistance(Cube, other.Cube);
        }

        public static CellCoordinates operator +(CellCoordinates a, CellCoordinates b)
        {
            var axialA = a.Axial;
            var axialB = b.Axial;
            return new CellCoordinates(new AxialCoordinates(axialA.q + axialB.q, axialA.r + axialB.r));
        }

        public static CellCoordinates operator -(CellCoordinates a, CellCoordinates b)
        {
            var axialA = a.Axial;
            var axialB = b.Axial;
            return new CellCoordinates(new AxialCoordinates(axialA.q - axialB.q, axialA.r - axialB.r));
        }

        public static bool operator ==(CellCoordinates a, CellCoordinates b)
        {
            return a._column == b._column && a._row == b._row;
        }

        public static bool operator !=(CellCoordinates a, CellCoordinates b)
        {
            return !(a == b);
        }

        public bool Equals(CellCoordinates other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is CellCoordinates && this == (CellCoordinates)obj;
        }

        public override int GetHashCode()
        {
            return (_column << 16) ^ (_row & 0xffff);
        }

        public override string ToString()
        {
            return string.Format("[{0}, {1}]", _column, _row);
        }
    }
}
