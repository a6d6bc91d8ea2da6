/*
 * A filter that returns true excludes the node; Null excludes none.
 */
namespace BridaFen.PathFinding {
	public static class NodeFilter<T, L, P> {
		public delegate bool Delegate(Node<T, L> node, P payload);

		public static System.Boolean Null(Node<T, L> node, P payload) {
			return false;
		}
	}
}
