/*
 * Holds A* bookkeeping for one graph node: cost so far, heuristic estimate, the connection that
 * reached it, its depth and state, and a C5 heap handle for updating its entry in place. Records
 * are ordered by total estimated cost, then by the heuristic part, then by creation id, so ties
 * always resolve the same way.
 */
namespace BridaFen.PathFinding.AStar.Internal {
	using System;
	using C5;

	public class NodeRecord : INodeRecord, IComparable<NodeRecord> {
		public IPriorityQueueHandle<NodeRecord> handle;
		public float estimatedCost;
		public readonly ulong id;

		public NodeRecord(ulong id, int nodeIndex) {
			this.id = id;
			NodeIndex = nodeIndex;
			// A zero-cost self-connection marks a record that was not reached through any edge,
			// such as the start.
			Connection = new Connection(nodeIndex, nodeIndex, 0);
			CostSoFar = 0;
			estimatedCost = 0;
			State = NodeRecordStateType.Unvisited;
		}

		public int NodeIndex { get; set; }

		public int Depth { get; set; }

		public Connection Connection { get; set; }

		public float CostSoFar { get; set; }

		public NodeRecordStateType State { get; set; }

		public float EstimatedCostSoFar {
			get {
				return CostSoFar + estimatedCost;
			}
		}

		public int CompareTo(NodeRecord other) {
			var cmp = EstimatedCostSoFar.CompareTo(other.EstimatedCostSoFar);
			if (cmp == 0) cmp = estimatedCost.CompareTo(other.estimatedCost);
			if (cmp == 0) cmp = id.CompareTo(other.id);
			return cmp;
		}

		public override string ToString() {
			if (State == NodeRecordStateType.Skip || State == NodeRecordStateType.None) {
				return string.Format("{0}\\n({1}) [{2}]", NodeIndex, State, Depth);
			}
			return string.Format("{0}\\n({1}) [{2}]\\n{3} + {4} = {5}", NodeIndex, State, Depth,
				CostSoFar, estimatedCost, EstimatedCostSoFar);
		}
	}
}
