namespace BridaFen.PathFinding {
	/// <summary>
	/// Read-only view of one node's search result, as a ShortestPathTree holds it.
	/// </summary>
	public interface INodeRecord {
		int NodeIndex { get; }

		/// <summary>
		/// Number of connections from the root along the route the node was first reached by.
		/// </summary>
		int Depth { get; }

		/// <summary>
		/// The connection the node was reached by; a start connection (from the node to itself)
		/// for the root.
		/// </summary>
		Connection Connection { get; }

		float CostSoFar { get; }

		NodeRecordStateType State { get; }

		/// <summary>
		/// CostSoFar plus the estimated cost still to go.
		/// </summary>
		float EstimatedCostSoFar { get; }
	}
}
