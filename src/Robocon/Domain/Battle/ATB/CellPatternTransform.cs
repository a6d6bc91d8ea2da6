using System;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// Where a pattern is placed: turned by rotation degrees around its origin, then moved by
    /// translation. The translation is also where the skill's user stands.
    /// </summary>
    public struct CellPatternTransform : IEquatable<CellPatternTransform>
    {
        /// <summary>
        /// Patterns turn in steps of a sixth of a circle.
        /// </summary>
        private const int AngleStep = 60;

        public readonly CellCoordinates translation;
        public readonly float rotation;

        public CellPatternTransform(CellCoordinates translation, float rotation = 0)
        {
            this.translation = translation;
            this.rotation = rotation;
        }

        public CellPattern Apply(CellPattern pattern)
        {
            return pattern.Rotate(rotation).Translate(translation);
        }

        /// <summary>
        /// The step at or below the angle: 30 gives 0 and -30 gives -60.
        /// </summary>
        public static int RoundAngleDown(int angle)
        {
            return (int)Math.Floor(angle / (float)AngleStep) * AngleStep;
        }

        /// <summary>
        /// The step at or above the angle: 30 gives 60 and -30 gives 0.
        /// </summary>
        public static int RoundAngleUp(int angle)
        {
            return (int)Math.Ceiling(angle / (float)AngleStep) * AngleStep;
        }

        public static bool operator ==(CellPatternTransform a, CellPatternTransform b)
        {
            return a.translation == b.translation && a.rotation == b.rotation;
        }

        public static bool operator !=(CellPatternTransform a, CellPatternTransform b)
        {
            return !(a == b);
        }

        public bool Equals(CellPatternTransform other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is CellPatternTransform && this == (CellPatternTransform)obj;
        }

        public override int GetHashCode()
        {
            return translation.GetHashCode() ^ rotation.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0} {1}°", translation, rotation);
        }
    }
}
