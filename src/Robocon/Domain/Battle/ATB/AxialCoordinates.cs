namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// Axial hex coordinates: q is the column, r the diagonal row.
    /// </summary>
    public struct AxialCoordinates
    {
        public readonly int q;
        public readonly int r;

        public AxialCoordinates(int q, int r)
        {
            this.q = q;
            this.r = r;
        }

        public override string ToString()
        {
            return string.Format("({0}, {1})", q, r);
        }
    }
}
