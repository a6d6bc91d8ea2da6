using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BridaFen.PathFinding
{
    public class ShortestPathTree<T, L, P> : ICloneable
    {
        /// <summary>
        /// A null entry is treated as unreachable by GetPath and printed with placeholders by
        /// FormatRecord.
        /// </summary>
        public readonly INodeRecord[] nodeRecords;
        public readonly int rootNodeIndex;
        public readonly int boundaryNodeIndex;
        public readonly bool isBounded;
        public readonly P payload;

        public ShortestPathTree( INodeRecord[] nodeRecords, int rootNodeIndex, int boundaryNodeIndex = -1, P payload = default( P ) )
        {
            this.nodeRecords = nodeRecords;
            this.rootNodeIndex = rootNodeIndex;
            this.boundaryNodeIndex = boundaryNodeIndex;
            // Any negative boundary index, including the default -1, makes the tree unbounded.
            this.isBounded = boundaryNodeIndex >= 0;
            this.payload = payload;
        }

        ShortestPathTree( ShortestPathTree<T, L, P> other )
        {
            // ToArray copies the array, so the clone can replace entries without touching the
            // source, but the record objects are still shared references.
            nodeRecords = other.nodeRecords.ToArray();
            rootNodeIndex = other.rootNodeIndex;
            boundaryNodeIndex = other.boundaryNodeIndex;
            isBounded = other.isBounded;
            // Payloads that implement ICloneable are copied through their own Clone; any other
            // payload is assigned as is.
            if ( other.payload is ICloneable ) {
                this.payload = (P)( (ICloneable)other.payload ).Clone();
            } else {
                this.payload = other.payload;
            }
        }

        public object Clone()
        {
            return new ShortestPathTree<T, L, P>( this );
        }

        public Path<T, L, P> GetPath( int destinationNodeIndex )
        {
            if ( isBounded && destinationNodeIndex != boundaryNodeIndex ) {
                throw new Exception( "Bounded shortest path tree can't generate a path with a destination other than the boundary node index!" );
            }

            var destinationRecord = nodeRecords[ destinationNodeIndex ];
            // A destination that was never reached or is not closed yields an empty Path rather
            // than an exception.
            if ( destinationRecord == null || destinationRecord.State != NodeRecordStateType.Closed ) {
                return new Path<T, L, P>( this, null );
            }

            var waypoints = new List<Connection>();
            var iterRecord = destinationRecord;
            while ( iterRecord != null ) {
                var connection = iterRecord.Connection;
                // Inserting at the front while walking child to parent leaves the list ordered
                // from the root to the destination; e.g. node 5 reached from 3, reached from root
                // 0, gives the connections into 0, 3 and 5 in that order.
                waypoints.Insert( 0, connection );
                // The root's start connection ends the walk; the loop also stops if a parent
                // record is null.
                if ( connection.IsStart ) {
                    break;
                }
                iterRecord = nodeRecords[ iterRecord.Connection.fromIndex ];
            }

            return new Path<T, L, P>( this, waypoints.ToArray() );
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat( "root: {0}, boundary: {1}. isBounded: {2}", rootNodeIndex, boundaryNodeIndex, isBounded );
            sb.AppendLine();
            for ( var i = 0; i < nodeRecords.Length; ++i ) {
                sb.AppendLine( FormatRecord( i ) );
            }
            return sb.ToString();
        }

        public string ToString( Connection[] waypoints )
        {
            var sb = new StringBuilder();
            sb.AppendFormat( "root: {0}, boundary: {1}. isBounded: {2}", rootNodeIndex, boundaryNodeIndex, isBounded );
            sb.AppendLine();
            // Only the records of the nodes each waypoint enters are printed, in path order; a
            // null array prints just the header.
            foreach ( var connection in waypoints ?? new Connection[ 0 ] ) {
                sb.AppendLine( FormatRecord( connection.toIndex ) );
            }
            return sb.ToString();
        }

        public string ToDot( Graph<T, L, P> graph, Connection[] waypoints )
        {
            var sb = new StringBuilder();
            sb.AppendLine( "digraph g {" );
            sb.AppendLine( "node [shape=circle];" );
            // Nodes are grouped by z so each layer can be pinned to one Graphviz rank below.
            foreach ( var layerGroup in graph.nodes.GroupBy( n => n.z ) ) {
                foreach ( var layerNode in layerGroup ) {
                    for ( var i = 0; i < layerNode.connections.Length; ++i ) {
                        var connection = layerNode.connections[ i ];
                        // Path edges are red, edges that are the recorded parent connection of
                        // their target are green, and the rest are plain; the label is the
                        // connection's position in its node's list.
                        if ( waypoints != null && waypoints.Contains( connection ) ) {
                            sb.AppendFormat( "\"{0}\" -> \"{1}\" [label={2}, color=red];", FormatRecord( connection.fromIndex ), FormatRecord( connection.toIndex ), i );
                        } else if ( nodeRecords[ connection.toIndex ] != null && connection == nodeRecords[ connection.toIndex ].Connection ) {
                            sb.AppendFormat( "\"{0}\" -> \"{1}\" [label={2}, color=green];", FormatRecord( connection.fromIndex ), FormatRecord( connection.toIndex ), i );
                        } else {
                            sb.AppendFormat( "\"{0}\" -> \"{1}\" [label={2}];", FormatRecord( connection.fromIndex ), FormatRecord( connection.toIndex ), i );
                        }
                        sb.AppendLine();
                    }
                }
                var sameRankGroup = new string[ layerGroup.Count() ];
                for ( var i = 0; i < layerGroup.Count(); ++i ) {
                    sameRankGroup[ i ] = string.Format( "\"{0}\"", FormatRecord( layerGroup.ElementAt( i ).index ) );
                }

                sb.AppendFormat( "{{rank=same; {0}}}", string.Join( ",", sameRankGroup ) );
                sb.AppendLine();
            }
            sb.AppendLine( "}" );
            return sb.ToString();
        }

        /// <summary>
        /// A node without a record still appears in output as its index followed by placeholder
        /// markers.
        /// </summary>
        string FormatRecord( int nodeIndex )
        {
            var nodeRecord = nodeRecords[ nodeIndex ];
            if ( nodeRecord == null ) {
                return string.Format( "{0} (???) [?]", nodeIndex );
            } else {
                return nodeRecord.ToString();
            }
        }
    }
}
