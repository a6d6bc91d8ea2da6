/*
 * Adapts the ConnectionCostCalculator functions to whole nodes by passing each node's label,
 * coordinates and data through unchanged. The payload is accepted only to match the delegate and
 * is not used. The result estimates the cost from one node to the other.
 */
namespace BridaFen.PathFinding.AStar {
	public static class NodeCostHeuristic<T, L, P> {
		public delegate float Delegate(Node<T, L> from, Node<T, L> to, P payload);

		public static System.Single Null(Node<T, L> from, Node<T, L> to, P payload) {
			return ConnectionCostCalculator<T, L>.Null(from.label, from.x, from.y, from.z, from.data, to.label, to.x, to.y, to.z, to.data);
		}

		public static System.Single Manhattan(Node<T, L> from, Node<T, L> to, P payload) {
			return ConnectionCostCalculator<T, L>.Manhattan(from.label, from.x, from.y, from.z, from.data, to.label, to.x, to.y, to.z, to.data);
		}

		public static System.Single Euclidean(Node<T, L> from, Node<T, L> to, P payload) {
			return ConnectionCostCalculator<T, L>.Euclidean(from.label, from.x, from.y, from.z, from.data, to.label, to.x, to.y, to.z, to.data);
		}
	}
}
