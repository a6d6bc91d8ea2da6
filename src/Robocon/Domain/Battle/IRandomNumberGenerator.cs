namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Source of the battle's dice rolls; one seed gives one sequence.
    /// </summary>
    public interface IRandomNumberGenerator
    {
        /// <summary>
        /// In [0, 1).
        /// </summary>
        double NextDouble();

        /// <summary>
        /// In [min, max).
        /// </summary>
        double NextDouble(double min, double max);

        /// <summary>
        /// In [minValue, maxValue).
        /// </summary>
        int NextInt(int minValue, int maxValue);
    }
}
