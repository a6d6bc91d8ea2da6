/*
 * Compares items through a list of comparers in priority order. The first comparer with a nonzero
 * result decides, negated when its ascending flag is false, and items equal on every tier compare
 * as 0.
 */
using System.Collections.Generic;

namespace BridaFen.Robocon.App.Common
{
    public class MultiTierComparer<T> : Comparer<T>
    {
        private List<Comparer<T>> _comparers;
        private List<bool> _isAscendings;

        public MultiTierComparer(List<Comparer<T>> comparers, List<bool> isAscendings)
        {
            if (comparers == null || isAscendings == null)
            {
                throw new System.ArgumentNullException();
            }

            // Each comparer needs exactly one direction flag. Both lists are kept by reference, so
            // later edits to them change the ordering.
            if (comparers.Count == 0 || isAscendings.Count == 0 || comparers.Count != isAscendings.Count)
            {
                throw new System.ArgumentException("Arrays must be of the same length and greater than 0");
            }

            _comparers = comparers;
            _isAscendings = isAscendings;
        }

        public override int Compare(T x, T y)
        {
            for (int i = 0; i < _comparers.Count; ++i)
            {
                int result = _comparers[i].Compare(x, y);

                if (result != 0)
                {
                    // Example with tiers (score, descending) and (name, ascending): a score of 5
                    // against 8 compares negative, and the flip makes it positive, so the 5 sorts
                    // after the 8.
                    if (_isAscendings[i] == false)
                    {
                        result = -result;
                    }

                    return result;
                }
            }

            return 0;
        }
    }
}
