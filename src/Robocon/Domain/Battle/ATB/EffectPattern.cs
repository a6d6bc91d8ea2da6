
namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// The area a skill affects, with its reach: how far from the origin it goes.
    /// </summary>
    public struct EffectPattern
    {
        /// <summary>
        /// No pattern: the skill uses its range instead.
        /// </summary>
        public static readonly EffectPattern Null = default(EffectPattern);

        public readonly CellPattern pattern;
        public readonly int reach;

        /// <summary>
        /// Reach is the largest distance from the origin to any cell of the pattern. For example,
        /// cells at distances 1, 2 and 3 give a reach of 3. Max throws on a pattern with no cells.
        /// </summary>
        public EffectPattern(CellPattern pattern)
        {
            this.pattern = pattern;
            this.reach = new RangePattern(pattern).reach;
        }

        public static bool operator ==(EffectPattern a, EffectPattern b)
        {
            return a.reach == b.reach && Equals(a.pattern, b.pattern);
        }

        public static bool operator !=(EffectPattern a, EffectPattern b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is EffectPattern && this == (EffectPattern)obj;
        }

        public override int GetHashCode()
        {
            return (pattern == null ? 0 : pattern.GetHashCode()) ^ reach;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.pattern, this.reach);
        }
    }
}
