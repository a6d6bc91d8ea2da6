// Part of the UnityEngine stand-in: Unity's global random numbers (UnityEngine.Random).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();
        static readonly object s_Lock = new object();

        // In [0, 1], both ends included, like Unity's.
        public static float value
        {
            get
            {
                int n;
                lock (s_Lock) n = s_Random.Next(0x1000001);
                return n / (float)0x1000000;
            }
        }

        // In [min, max], both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // In [min, max): max is excluded unless min == max; (max, min] when min > max.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            long span = Math.Abs((long)max - min);
            long r;
            lock (s_Lock) r = (long)(s_Random.NextDouble() * span);
            if (r >= span) r = span - 1;
            return min < max ? (int)(min + r) : (int)(min - r);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float radius = (float)Math.Sqrt(value);
                float angle = value * 2f * Mathf.PI;
                return new Vector2(radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle));
            }
        }
    }
}
