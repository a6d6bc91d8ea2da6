using System;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// Cube hex coordinates, where x + y + z is always 0.
    /// </summary>
    public struct CubeCoordinates
    {
        public readonly int x;
        public readonly int y;
        public readonly int z;

        public CubeCoordinates(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Steps between two cells when only moves to neighbouring cells are allowed: half the sum
        /// of the axis differences, so two neighbours are 1 apart.
        /// </summary>
        public static int ManhattanDistance(CubeCoordinates a, CubeCoordinates b)
        {
            return (Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y) + Math.Abs(a.z - b.z)) / 2;
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }
}
