/*
 * Decides whether the latest statistics look abnormal by checking four run tests in order,
 * stopping at the first that fires: the newest value over three standard deviations from the mean,
 * nine points all on one side of the mean, six points strictly rising or falling, and fourteen
 * points alternating up and down. Checks begin only once fourteen values exist, and the window
 * must hold at least fourteen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.PerfLib.Internal
{
    public class NelsonAnomalyRules : IAnomalyRules
    {
        const int MIN_DATA_POINTS = 14;

        RunningStat _stats;
        readonly List<float> _lastItems = new List<float>( MIN_DATA_POINTS );

        public bool HasAnomaly( RunningStat stats )
        {
            if ( stats.WindowSize < MIN_DATA_POINTS ) {
                throw new ArgumentException( "RunningStat must have WindowSize >= " + MIN_DATA_POINTS );
            }

            // The stats are cached for the rule helpers, and each rule refills the shared
            // _lastItems list, so calls must not overlap.
            _stats = stats;

            return HasEnoughData() && ( ViolatesRule1() || ViolatesRule2() || ViolatesRule3() || ViolatesRule4() );
        }

        protected bool HasEnoughData()
        {
            return _stats.Count >= 14;
        }

        protected bool ViolatesRule1()
        {
            return Math.Abs( _stats.Last - _stats.Average ) > 3 * _stats.StdDev;
        }

        protected bool ViolatesRule2()
        {
            // sample over 9 points. If they're all above/below the mean, this is bad.
            // based on rule from The Nelson Rules
            // from http://en.wikipedia.org/wiki/Nelson_rules#Simple_explanation_of_typical_run-tests
            _stats.GetLastNItems( 9, _lastItems );
            return _lastItems.Max() < _stats.Average
                || _lastItems.Min() > _stats.Average;
        }

        protected bool ViolatesRule3()
        {
            // 6 points increasing/descreasing is also bad
            // based on rule from The Nelson Rules
            // from http://en.wikipedia.org/wiki/Nelson_rules#Simple_explanation_of_typical_run-tests
            _stats.GetLastNItems( 6, _lastItems );

            bool isIncreasing = true;
            bool isDecreasing = true;
            float lastItem = _lastItems[ 0 ];
            for ( int i = 1; i < _lastItems.Count; ++i ) {
                float item = _lastItems[ i ];
                // Equal neighbours break both runs, so only strictly monotone sequences count.
                isDecreasing = isDecreasing && lastItem > item;
                isIncreasing = isIncreasing && lastItem < item;
                lastItem = item;
            }
            return isIncreasing || isDecreasing;
        }

        protected bool ViolatesRule4()
        {
            // from http://www.itl.nist.gov/div898/handbook/pmc/section3/pmc35.htm
            _stats.GetLastNItems( MIN_DATA_POINTS, _lastItems );
            int lastSign = 0;
            float lastItem = _lastItems[ 0 ];
            for ( int i = 1; i < _lastItems.Count; ++i ) {
                float item = _lastItems[ i ];
                int newSign = Math.Sign( item - lastItem ); // or 0 if stays the same
                // lastSign starts at 0, so a flat first step fails at once; e.g. 1, 3, 2, 4
                // alternates +, -, + and continues, while any repeated sign or flat step returns
                // false.
                if ( newSign == lastSign ) {
                    return false;
                }
                lastSign = newSign;
            }
            
            return true;
        }
    }
}
