/*
 * Runs A* over a Graph with an interval heap of NodeRecords indexed by node index. The node filter
 * and heuristic default to the Null versions, which reject nothing and estimate zero, giving a
 * Dijkstra-style search. GenerateShortestPathTree builds the records, and FindPath wraps it and
 * asks the resulting tree for the path to the goal. A goal of -1 explores everything reachable.
 * Filtered nodes get the Skip state and are never expanded.
 */
namespace BridaFen.PathFinding.AStar {
	using System.Runtime.InteropServices;
	using BridaFen.PathFinding.AStar.Internal;
	using C5;

	public class PathFinder<T, L, P> {
		readonly NodeFilter<T,L,P>.Delegate _nodeFilter;
		readonly NodeCostHeuristic<T, L, P>.Delegate _nodeCostHeuristic;
		public readonly bool isAlternatingConnectionOrder;

		public PathFinder(NodeFilter<T, L, P>.Delegate nodeFiler = null,
			NodeCostHeuristic<T, L, P>.Delegate nodeCostHeuristic = null,
			bool isAlternatingConnectionOrder = true) {
			_nodeFilter = nodeFiler ?? NodeFilter<T, L, P>.Null;
			_nodeCostHeuristic = nodeCostHeuristic ?? NodeCostHeuristic<T, L, P>.Null;
			this.isAlternatingConnectionOrder = isAlternatingConnectionOrder;
		}

		public Path<T, L, P> FindPath(Graph<T, L, P> graph, int startNodeIndex, int goalNodeIndex, [Optional] P payload) {
			ShortestPathTree<T, L, P> shortestPathTree;
			return FindPath(graph, startNodeIndex, goalNodeIndex, out shortestPathTree, true, payload);
		}

		public Path<T, L, P> FindPath(Graph<T, L, P> graph, int startNodeIndex, int goalNodeIndex, out ShortestPathTree<T, L, P> shortestPathTree, bool bindTree, [Optional] P payload) {
			// With bindTree false the search runs with no goal, so it explores the whole reachable
			// graph but still returns the path to goalNodeIndex.
			shortestPathTree = GenerateShortestPathTree(graph, startNodeIndex, bindTree ? goalNodeIndex : -1, payload);
			return shortestPathTree.GetPath(goalNodeIndex);
		}

		public ShortestPathTree<T, L, P> GenerateShortestPathTree(Graph<T, L, P> graph, int startNodeIndex, [Optional, DefaultParameterValue(-1)] int goalNodeIndex, [Optional] P payload) {
			var nodeRecords = new NodeRecord[graph.nodes.Length];
			var open = new IntervalHeap<NodeRecord>(graph.nodes.Length);

			var startNode = graph.nodes[startNodeIndex];
			ulong autoId = 0;
			var startNodeRecord = new NodeRecord(autoId++, startNodeIndex);
			// A negative estimate means the filter rejected the node. A rejected start yields a
			// tree whose record array is all null and whose goal is the start.
			startNodeRecord.estimatedCost = EstimateConnectionCost(graph, startNodeIndex, goalNodeIndex, payload);
			if (startNodeRecord.estimatedCost < 0) {
				startNodeRecord.State = NodeRecordStateType.Skip;
				return new ShortestPathTree<T, L, P>(nodeRecords, startNodeIndex, startNodeIndex, payload);
			}
			nodeRecords[startNode.index] = startNodeRecord;

			open.Add(ref startNodeRecord.handle, startNodeRecord);
			startNodeRecord.State = NodeRecordStateType.Open;

			NodeRecord current = null;
			while (!open.IsEmpty) {
				current = open.DeleteMin();
				// The handle is cleared because the record has left the heap, so any later
				// improvement re-adds it with Add instead of Replace.
				current.handle = null;
				current.State = NodeRecordStateType.Closed;
				// Stopping when the goal is popped, rather than when it is first reached, lets
				// cheaper routes found in the meantime still improve it.
				if (current.NodeIndex == goalNodeIndex) break;

				var currentNode = graph.nodes[current.NodeIndex];
				int offset;
				int max;
				int step;
				// With alternating on, even-indexed nodes scan their connections from last to
				// first, which varies how equal-cost routes are chosen. For example, three
				// connections are visited as 2, 1, 0. A node with no connections runs the loop
				// zero times in either direction.
				if (isAlternatingConnectionOrder && currentNode.index % 2 == 0) {
					offset = currentNode.connections.Length - 1;
					max = 0;
					step = -1;
				} else {
					offset = 0;
					max = currentNode.connections.Length - 1;
					step = 1;
				}
				for (int i = offset; i != max + step; i += step) {
					var connection = currentNode.connections[i];
					var nextNodeIndex = connection.toIndex;
					var newCost = current.CostSoFar + connection.cost;

					var nextNodeRecord = nodeRecords[nextNodeIndex];
					if (nextNodeRecord == null) {
						// Depth is set at first discovery and is not updated when a cheaper route
						// is found later.
						nextNodeRecord = new NodeRecord(autoId++, nextNodeIndex);
						nextNodeRecord.Depth = current.Depth + 1;
						nodeRecords[nextNodeIndex] = nextNodeRecord;
					}
					switch (nextNodeRecord.State) {
						// A closed node is reopened when a strictly cheaper route reaches it.
						case NodeRecordStateType.Closed:
							if (nextNodeRecord.CostSoFar <= newCost) continue;
							break;
						case NodeRecordStateType.Open:
							if (nextNodeRecord.CostSoFar <= newCost) continue;
							break;
						case NodeRecordStateType.Unvisited:
							nextNodeRecord.estimatedCost = EstimateConnectionCost(graph, nextNodeIndex, goalNodeIndex, payload);
							if (nextNodeRecord.estimatedCost < 0) {
								nextNodeRecord.State = NodeRecordStateType.Skip;
								continue;
							}
							break;
						// Skip records are never reconsidered.
						default:
							continue;
					}
					nextNodeRecord.CostSoFar = newCost;
					nextNodeRecord.Connection = connection;
					// Open records are repositioned in the heap through their handle; closed and
					// newly visited records are inserted again.
					if (nextNodeRecord.State == NodeRecordStateType.Open) {
						open.Replace(nextNodeRecord.handle, nextNodeRecord);
					} else {
						open.Add(ref nextNodeRecord.handle, nextNodeRecord);
						nextNodeRecord.State = NodeRecordStateType.Open;
					}
				}
			}

			return new ShortestPathTree<T, L, P>(nodeRecords, startNodeIndex, goalNodeIndex, payload);
		}

        /// <summary>
        /// Returns 0 when the node is the goal, even if the filter would reject it. Returns -1 when
        /// the filter rejects the node, and 0 when there is no goal. Returns -1 when the filter
        /// rejects the goal; otherwise it returns the heuristic. The node is filtered before the
        /// no-goal check, so filtering still applies in whole-graph searches.
        /// </summary>
        private float EstimateConnectionCost(Graph<T, L, P> graph, int fromNodeIndex, int toNodeIndex, P payload) {
			if (fromNodeIndex == toNodeIndex) {
				return 0;
			}
            if (_nodeFilter(graph.nodes[fromNodeIndex], payload)) {
                return -1;
            }
            if (toNodeIndex < 0) {
                return 0;
            }
            var toNode = graph.nodes[toNodeIndex];
			if (_nodeFilter(toNode, payload)) {
				return -1;
			}
			return _nodeCostHeuristic(graph.nodes[fromNodeIndex], toNode, payload);
		}
	}
}
