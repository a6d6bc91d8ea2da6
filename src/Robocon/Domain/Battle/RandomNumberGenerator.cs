/*
 * Wraps System.Random; with the default seed 0, every instance created without a seed repeats the
 * same sequence.
 */
using System;

namespace BridaFen.Robocon.Domain.Battle
{
    public class RandomNumberGenerator : IRandomNumberGenerator
    {
        #region constructors

        public RandomNumberGenerator(int seed = 0)
        {
            this._random = new Random(seed);
        }

        #endregion constructors

        #region public methods

        public double NextDouble()
        {
            return this._random.NextDouble();
        }

        public double NextDouble(double min, double max)
        {
            // Scales a value in [0, 1) into [min, max), e.g. min 2, max 5 and a draw of 0.5 give
            // 3.5.
            return min + this._random.NextDouble() * (max - min);
        }

        public int NextInt(int minValue, int maxValue)
        {
            // maxValue is exclusive, and a minValue greater than maxValue throws
            // ArgumentOutOfRangeException.
            return this._random.Next(minValue, maxValue);
        }

        #endregion public methods

        #region fields

        readonly Random _random;

        #endregion fields
    }
}
