/*
 * Immutable weighted link from one node index to another, compared by value across all three
 * fields so that equal links also hash alike.
 */
using UnityEngine;

namespace BridaFen.PathFinding
{
    public struct Connection
    {
        public readonly int fromIndex;
        public readonly int toIndex;
        public readonly float cost;	// traversal cost

        public Connection(int fromIndex, int toIndex, float cost)
        {
            this.fromIndex = fromIndex;
            this.toIndex = toIndex;
            this.cost = cost;
        }

        /// <summary>
        /// True only for a self-loop, e.g. 3 -&gt; 3 (0); 3 -&gt; 4 is not a start.
        /// </summary>
        public bool IsStart { get { return fromIndex == toIndex; } }

        public override bool Equals(object other)
        {
            if (other == null || !(other is Connection))
            {
                return false;
            }
            return Equals((Connection)other);
        }

        public bool Equals(Connection other)
        {
            // Costs are compared exactly, so 1.0 and 1.0000001 make different connections.
            return fromIndex == other.fromIndex && toIndex == other.toIndex && cost == other.cost;
        }

        public override int GetHashCode()
        {
            // XOR gives swapped endpoints the same hash, e.g. 2 -> 5 and 5 -> 2 at equal cost;
            // Equals still separates them.
            return fromIndex.GetHashCode() ^ toIndex.GetHashCode() ^ cost.GetHashCode();
        }

        public override string ToString()
        {
            // For example "2 -> 5 (1.5)".
            return string.Format("{0} -> {1} ({2})", fromIndex, toIndex, cost);
        }

        public static bool operator ==(Connection c1, Connection c2)
        {
            return c1.Equals(c2);
        }

        public static bool operator !=(Connection c1, Connection c2)
        {
            return !c1.Equals(c2);
        }
    }
}
