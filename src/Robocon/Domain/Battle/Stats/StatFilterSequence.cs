/*
 * Applies an ordered list of stat filters to a value, then an optional modifier, then clamps the
 * result between a fixed minimum and maximum. The sequence is itself a filter and a mutable
 * collection of filters; Add, Remove and Clear raise Changed with a snapshot of the previous
 * filters, the live list, and a flag that is false for Add and true for Remove and Clear. Clone
 * copies the list but shares the filter objects and the modifier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.Stats
{
    public class StatFilterSequence<T> : IEnumerable, ICloneable, IEnumerable<IStatFilter<T>>, IStatFilter<T>, ICollection<IStatFilter<T>> where T : struct, IComparable<T>
    {
        readonly List<IStatFilter<T>> _filters;
        readonly T _min;
        readonly T _max;
        readonly Func<T, T> _modifier;

        public StatFilterSequence(T min, T max) : this(null, min, max) { }

        public StatFilterSequence(Func<T, T> modifier, T min, T max)
        {
            _modifier = modifier;
            _min = min;
            _max = max;
            _filters = new List<IStatFilter<T>>();
        }

        StatFilterSequence(StatFilterSequence<T> other)
        {
            _modifier = other._modifier;
            _min = other._min;
            _max = other._max;
            // Copying the list keeps later changes to either sequence from affecting the other.
            _filters = new List<IStatFilter<T>>(other._filters);
        }

        public event Action<StatFilterSequence<T>, IEnumerable<IStatFilter<T>>, IEnumerable<IStatFilter<T>>, bool> Changed;

        bool ICollection<IStatFilter<T>>.IsReadOnly { get { return false; } }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return _filters.GetEnumerator(); }

        public object Clone() { return new StatFilterSequence<T>(this); }

        /// <summary>
        /// Filters run in the given order, each taking the previous output, and the modifier and
        /// clamp apply once at the end; e.g. filters adding 5 then doubling turn 10 into 30, and
        /// with max 25 the result is 25. The overload taking filters ignores _filters.
        /// </summary>
        public T Filter(IEnumerable<IStatFilter<T>> filters, T stat)
        {
            foreach (var filter in filters)
                stat = filter.Filter(stat);

            if (_modifier != null)
                stat = _modifier(stat);

            // If min exceeds max, a value below min returns min even though it is above max.
            if (stat.CompareTo(_min) < 0)
                return _min;
            if (stat.CompareTo(_max) > 0)
                return _max;

            return stat;
        }

        public T Filter(T stat) { return Filter(_filters, stat); }

        public override string ToString() { return string.Format("[ {0} ]", string.Join(", ", _filters.Select(f => f.ToString()).ToArray())); }

        public void Add(IStatFilter<T> item)
        {
            // The snapshot is taken only when someone listens; listeners get the already changed
            // live list as the third argument.
            var prev = Changed != null ? _filters.ToArray() : null;
            _filters.Add(item);
            if (Changed != null)
                Changed(this, prev, _filters, false);
        }
        public void Clear()
        {
            var prev = Changed != null ? _filters.ToArray() : null;
            _filters.Clear();
            if (Changed != null)
                Changed(this, prev, _filters, true);
        }
        public bool Contains(IStatFilter<T> item) { return _filters.Contains(item); }
        public void CopyTo(IStatFilter<T>[] array, int arrayIndex) { _filters.CopyTo(array, arrayIndex); }
        public bool Remove(IStatFilter<T> item)
        {
            var prev = Changed != null ? _filters.ToArray() : null;
            // Nothing is raised when the item was not present.
            if (!_filters.Remove(item))
                return false;
            if (Changed != null)
                Changed(this, prev, _filters, true);
            return true;
        }
        public int Count { get { return _filters.Count; } }

        public IEnumerator<IStatFilter<T>> GetEnumerator() { return _filters.GetEnumerator(); }

    }
}
