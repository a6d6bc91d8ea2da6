/*
 * Defines the callback shape that supplies a node's neighbour labels from its label, position and
 * data, plus a finder that always yields null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BridaFen.PathFinding
{
    public static class NodeNeighborFinder<T, L, P>
    {
        public delegate IEnumerable<L> Delegate(GraphBuilder<T, L, P> builder, L label, float x, float y, float z, T data);

        public static IEnumerable<L> Null(GraphBuilder<T, L, P> builder, L label, float x, float y, float z, T data)
        {
            return null;
        }
    }
}
