/*
 * Pairs a shortest-path tree with the ordered connections of one route through it, so the route
 * can be checked for emptiness and printed or drawn from the tree's node records.
 */
namespace BridaFen.PathFinding
{
    public struct Path<T, L, P>
    {
        public readonly ShortestPathTree<T, L, P> graphRecord;
        public readonly Connection[] waypoints;

        public Path( ShortestPathTree<T, L, P> graphRecord, Connection[] waypoints = null )
        {
            this.graphRecord = graphRecord;
            this.waypoints = waypoints;
        }

        public bool IsEmpty { get { return waypoints == null || waypoints.Length <= 0; } }

        public override string ToString()
        {
            return graphRecord.ToString( waypoints );
        }

        public string ToDot( Graph<T, L, P> graph )
        {
            return graphRecord.ToDot( graph, waypoints );
        }
    }
}
