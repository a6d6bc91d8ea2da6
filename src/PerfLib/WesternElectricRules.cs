/*
 * Flags an anomaly when the newest value is over three standard deviations from the mean, or when
 * enough of the last few values sit beyond a narrower band on the same side of it. Checks begin
 * once nine values exist, and the window must hold at least nine.
 */
using System;
using System.Collections.Generic;
using BridaFen.PerfLib.Internal;
using System.Linq;

namespace BridaFen.PerfLib
{
    // from http://www.itl.nist.gov/div898/handbook/pmc/section3/pmc35.htm
    public class WesternElectricRules : IAnomalyRules
    {
        const int MIN_DATA_POINTS = 9; // Used by the 4th rule

        RunningStat _stats;

        readonly List<float> _lastItems = new List<float>( MIN_DATA_POINTS );

        public bool HasAnomaly( RunningStat stats )
        {
            if ( stats.WindowSize < MIN_DATA_POINTS ) {
                throw new ArgumentException( "RunningStat must have WindowSize >= " + MIN_DATA_POINTS );
            }

            _stats = stats;

            return HasEnoughData() && ( ViolatesRule1() || ViolatesRule2() || ViolatesRule3() || ViolatesRule4() );
        }

        protected bool HasEnoughData()
        {
            return _stats.Count >= MIN_DATA_POINTS;
        }

        protected bool ViolatesRule1()
        {
            return Math.Abs( _stats.Last - _stats.Average ) > 3 * _stats.StdDev;
        }

        protected bool ViolatesRule2()
        {
            return BeyondLimitByXStdDevsForLastYOutOfZ( 2, 2, 3 );
        }

        protected bool ViolatesRule3()
        {
            return BeyondLimitByXStdDevsForLastYOutOfZ( 1, 4, 5 );
        }

        protected bool ViolatesRule4()
        {
            return BeyondLimitByXStdDevsForLastYOutOfZ( 0.25f, 9, 9 );
        }

        protected bool BeyondLimitByXStdDevsForLastYOutOfZ( float x, int y, int z )
        {
            // Upper and lower hits are counted separately, so points split across both sides do
            // not add up; e.g. with mean 10, deviation 2 and x 2, the last three values 15, 9, 16
            // give two upper hits and rule 2 fires.
            int upperCount = 0;
            int lowerCount = 0;
            _stats.GetLastNItems( z, _lastItems );
            for ( int i = 0; i < _lastItems.Count; ++i ) {
                float item = _lastItems[ i ];
                if ( item - _stats.Average > x * _stats.StdDev ) {
                    upperCount++;
                } else if ( item - _stats.Average < -x * _stats.StdDev ) {
                    lowerCount++;
                }
            }
            return upperCount >= y || lowerCount >= y;
        }
    }
}
