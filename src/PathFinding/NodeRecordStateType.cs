namespace BridaFen.PathFinding {
	/// <summary>
	/// Where a node stands in a search. Unvisited records have been created but not yet estimated;
	/// Skip marks a node the filter excluded.
	/// </summary>
	public enum NodeRecordStateType {
		None,
		Unvisited,
		Open,
		Closed,
		Skip
	}
}
