using System;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.Characters;

namespace BridaFen.Robocon.Domain.Battle.Stats
{
    /// <summary>
    /// A stat whose value is its base value run through its filters. Multiplier is the product of
    /// its multiplying filters and Bonus the sum of its other filters.
    /// </summary>
    public class MutableStat<T> : IMutableStat<T> where T : struct, IComparable<T>
    {
        public MutableStat(T baseValue, T min, T max)
            : this(baseValue, new StatFilterSequence<T>(min, max))
        {
        }

        public MutableStat(T baseValue, StatFilterSequence<T> filters)
        {
            BaseValue = baseValue;
            Filters = filters;
        }

        public StatFilterSequence<T> Filters { get; private set; }

        public T Value { get { return Filters.Filter(BaseValue); } }

        public T BaseValue { get; private set; }

        public float Multiplier
        {
            get { return Filters.OfType<MultStatFilter>().Aggregate(1f, (multiplier, filter) => filter.Filter(multiplier)); }
        }

        public T Bonus
        {
            get { return Filters.Where(f => !(f is MultStatFilter)).Aggregate(default(T), (bonus, filter) => filter.Filter(bonus)); }
        }

        /// <summary>
        /// The copy gets its own filter list holding the same filters.
        /// </summary>
        public object Clone()
        {
            return new MutableStat<T>(BaseValue, (StatFilterSequence<T>)Filters.Clone());
        }

        public override string ToString()
        {
            return string.Format("{0} ({1} {2})", Value, BaseValue, Filters);
        }
    }
}
