using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.PathFinding;
using BridaFen.PathFinding.AStar;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>
    /// Hex graphs built through GraphBuilder the way HexGrid does: labels are (column, row), odd
    /// columns sit half a row apart, '#' cells get no edges either way, and a cell holding another
    /// mover than the payload is filtered out of the search.
    /// </summary>
    public class PathFindingTests
    {
        // The wall in column 2 leaves one gap, at (2, 0). Column 0 even, so (0, 3) and (4, 3)
        // are 4 steps apart on an open grid.
        private static readonly string[] WalledMap =
        {
            ".....",
            "..#..",
            "..B..",
            "A.B..",
        };

        private static readonly PathFinder<char, (int, int), char> Finder =
            new PathFinder<char, (int, int), char>(IsTakenByOther, NodeCostHeuristic<char, (int, int), char>.Euclidean);

        [Fact]
        public void FindPath_GoesAroundBlockedCells_ByAShortestRoute()
        {
            var graph = BuildHexGraph(WalledMap);

            var path = Finder.FindPath(graph, graph.GetNodeIndex((0, 3)), graph.GetNodeIndex((4, 3)), 'A');

            var cells = path.waypoints.Select(w => graph.nodes[w.toIndex].label).ToArray();
            Assert.Equal((0, 3), cells.First());
            Assert.Equal((4, 3), cells.Last());
            // 8 steps through the gap at (2, 0): the fewest once the wall is in the way.
            Assert.Equal(9, cells.Length);
            Assert.Contains((2, 0), cells);
            for (var i = 1; i < path.waypoints.Length; i++)
            {
                Assert.Equal(path.waypoints[i - 1].toIndex, path.waypoints[i].fromIndex);
            }
        }

        [Theory]
        [InlineData('B')]
        [InlineData('#')]
        public void FindPath_IsEmpty_WhenTheTargetIsCutOff(char wall)
        {
            // (4, 3) has only (3, 3) and (4, 2) for neighbours.
            var graph = BuildHexGraph("A....", ".....", "....W".Replace('W', wall), "...W.".Replace('W', wall));

            var path = Finder.FindPath(graph, graph.GetNodeIndex((0, 0)), graph.GetNodeIndex((4, 3)), 'A');

            Assert.True(path.IsEmpty);
        }

        [Fact]
        public void UnboundedTree_ServesEveryTarget_ButABoundedOneOnlyItsGoal()
        {
            var graph = BuildHexGraph(WalledMap);
            var start = graph.GetNodeIndex((0, 3));

            // A goal of -1, as HexGrid asks for, grows the tree over all reachable cells.
            var tree = Finder.GenerateShortestPathTree(graph, start, -1, 'A');

            Assert.Equal(7, tree.GetPath(graph.GetNodeIndex((4, 0))).waypoints.Length);
            Assert.Equal(8, tree.GetPath(graph.GetNodeIndex((3, 3))).waypoints.Length);
            Assert.True(tree.GetPath(graph.GetNodeIndex((2, 2))).IsEmpty);
            Assert.True(tree.GetPath(graph.GetNodeIndex((2, 1))).IsEmpty);

            ShortestPathTree<char, (int, int), char> bounded;
            Finder.FindPath(graph, start, graph.GetNodeIndex((4, 0)), out bounded, true, 'A');
            Assert.Throws<Exception>(() => bounded.GetPath(graph.GetNodeIndex((3, 3))));
        }

        private static bool IsTakenByOther(Node<char, (int, int)> node, char mover)
        {
            return node.data != '.' && node.data != mover;
        }

        private static Graph<char, (int, int), char> BuildHexGraph(params string[] rows)
        {
            var builder = new GraphBuilder<char, (int, int), char>(GetNeighbors, ConnectionCostCalculator<char, (int, int)>.Euclidean);
            for (var row = 0; row < rows.Length; row++)
            {
                for (var column = 0; column < rows[row].Length; column++)
                {
                    // Unit spacing between neighbouring centres, so every edge costs 1.
                    builder.Add((column, row), column * (float)Math.Sqrt(3) / 2, 0, row + (column % 2 == 0 ? 0.5f : 0f), rows[row][column]);
                }
            }
            return builder.Build();
        }

        private static IEnumerable<(int, int)> GetNeighbors(GraphBuilder<char, (int, int), char> builder, (int, int) cell, float x, float y, float z, char data)
        {
            if (data == '#')
            {
                return null;
            }
            var c = cell.Item1;
            var r = cell.Item2;
            var around = c % 2 == 0
                ? new[] { (c + 1, r + 1), (c, r + 1), (c - 1, r + 1), (c - 1, r), (c, r - 1), (c + 1, r) }
                : new[] { (c + 1, r), (c, r + 1), (c - 1, r), (c - 1, r - 1), (c, r - 1), (c + 1, r - 1) };
            return around.Where(n =>
            {
                char d;
                return builder.GetNodeData(n, out d) && d != '#';
            }).ToList();
        }
    }
}
