/*
 * Fixed-size ring buffer in which Count keeps growing past the capacity and the write slot is
 * (Count - 1) modulo the length, so new items overwrite the oldest. GetLastNItems copies the most
 * recent items, oldest first, into a caller-supplied list, handling the wrap point.
 */
using System;
using System.Collections.Generic;
using Math = System.Math;
using System.Linq;

namespace BridaFen.PerfLib.Internal
{
    public class CircularBuffer<T>
    {
        public long Count { get; private set; }
        public T[] Buffer { get; private set; }

        public T First {
            get {
                if ( Count <= 0 )
                    throw new IndexOutOfRangeException();
                return Buffer[ StartIndex ];
            }
        }

        public T Last { get { return Buffer[ Index  ]; } }

        public bool IsFull { get { return Count >= Buffer.Length; } }


        private long Index { get { return ( Count - 1 ) % Buffer.Length; } }
        /// <summary>
        /// Once full, the oldest item sits just after the newest: with length 5 and Count 7 the
        /// newest is at 1 and the oldest at 2.
        /// </summary>
        private long StartIndex { get { return IsFull ? Count % Buffer.Length : 0L; } }

        public CircularBuffer( long size )
        {
            Buffer = new T[ size ];
            Count = 0L;
        }

        public void Reset()
        {
            // Only the count is cleared; old values stay in Buffer, and in ToString, until
            // overwritten.
            Count = 0L;
        }

        public void Push( T newValue )
        {
            Count++;

            Buffer[ Index ] = newValue;
        }

        public void GetLastNItems( int n, List<T> items )
        {
            items.Clear();
            if ( items.Capacity < n ) {
                items.Capacity = n;
            }
            // e.g. length 5, Count 7, n 3: start is 4 and Index is 1, so the copy wraps and yields
            // slots 4, 0 and 1; n should not exceed the buffer length.
            long start = NthIndexFromLast( Math.Min( n, Count ) ); 
            if ( Index < start ) {
                for ( long i = start; i < Buffer.Length; ++i ) {
                    items.Add( Buffer[ i ] );
                }
                for ( int i = 0; i <= Index; ++i ) {
                    items.Add( Buffer[ i ] );
                }
            } else {
                for ( long i = start; i <= Index; ++i ) {
                    items.Add( Buffer[ i ] );
                }
            }
        }

        private long NthIndexFromLast( long n )
        {
            return ( ( ( Count - n ) % Buffer.Length ) + Buffer.Length) % Buffer.Length;
        }

        public override string ToString()
        {
            return "[" + string.Join( ",", Buffer.Select( f => f.ToString() ).ToArray() ) + "]";
        }
    }
}
