/*
 * Appends ints and floats to a StringBuilder digit by digit rather than through ToString.
 * FastAppendSingle writes the truncated whole part with FastAppendInt. It then scales the fraction
 * by a power of ten from _pows and appends it after the culture's decimal separator, padded with
 * leading zeros.
 */
using System;
using System.Globalization;
using System.Text;

namespace BridaFen.FastString
{
    public static class StringBuilder_Extension
    {
        /// <summary>
        /// Character code of '0'; adding a digit from 0 to 9 gives that digit's character.
        /// </summary>
        private const int _zeroOffset = 48;
        private static readonly int[] _pows;

        static StringBuilder_Extension ()
        {
            // Index n holds 10 to the power n, except index 0, which holds 0. Precision 0
            // therefore scales the fraction to 0 and appends nothing after the whole part.
            _pows = new int[] { 0
                                , 10
                                , 100
                                , 1000
                                , 10000
                                , 100000
                                , 1000000
                                , 10000000
                                , 100000000
                                , 1000000000
                              };
        }

        public static void FastAppendSingle ( this StringBuilder self, float value, uint precision = 0 )
        {
            FastAppendSingle ( self, value, precision, NumberFormatInfo.CurrentInfo );
        }

        public static void FastAppendSingle ( this StringBuilder self
                                            , float value
                                            , uint precision
                                            , NumberFormatInfo numberFormatInfo
                                            )
        {
            var whole = ( int ) value;

            FastAppendInt ( self, whole );

            // Precision is capped at 9, the last index of _pows.
            if ( precision >= _pows.Length )
                precision = ( uint ) ( _pows.Length - 1 );

            var residual = ( int ) ( ( value - whole ) * _pows[precision] );
            // Negative values give a negative residual, which is made positive; when the whole part
            // is 0 a minus sign is placed before it, so -0.5 appears as "-0.5".
            if ( residual < 0 )
            {
                if ( whole == 0 )
                    self.Insert ( self.Length - 1, '-' );
                residual = -residual;
            }
            if ( residual <= 0 )
                return;

            self.Append ( numberFormatInfo.NumberDecimalSeparator );
            // Adds the leading zeros the integer residual loses. For example, 1.0625 at precision
            // 4 gives residual 625; one '0' is added because 625 < 1000, and the text ends as
            // 1.0625.
            for ( var pow = _pows[precision] / 10; residual < pow; pow /= 10 )
                self.Append ( '0' );
            FastAppendInt ( self, residual );
        }

        public static void FastAppendInt ( this StringBuilder self, int value )
        {
            int index = self.Length;

            if ( value == 0 )
            {
                self.Append ( '0' );
                return;
            }

            bool negative = value < 0;
            while ( value != 0 )
            {
                // Digits are inserted at the starting position, so each higher digit lands before
                // the previous one. Math.Abs on the remainder keeps digits positive for negative
                // values: -42 inserts '2', then '4', then the '-' in front.
                self.Insert ( index, ( char ) ( _zeroOffset + Math.Abs ( value % 10 ) ) );
                value /= 10;
            }

            if ( negative )
                self.Insert ( index, '-' );
        }
    }
}
