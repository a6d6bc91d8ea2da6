namespace BridaFen.PathFinding {
	using System.Collections.Generic;
	using System;
	using System.Linq;
	using System.Text;

	public class Graph<T, L, P> : ICloneable {
		public readonly Node<T, L>[] nodes;
		readonly Dictionary<L, int> _nodeIndex;

		public Graph(Node<T, L>[] nodes, IEqualityComparer<L> labelEqualityComparer = null) {
			this.nodes = nodes;
			// The dictionary stores each node's own index field rather than its array position, so
			// GetNode assumes every node sits at its own index.
			_nodeIndex = nodes.ToDictionary(n => n.label, n => n.index, labelEqualityComparer ?? EqualityComparer<L>.Default);
		}

		Graph(Graph<T, L, P> other) {
			// Cloned nodes share their connection arrays with the originals.
			nodes = other.nodes.Select(n => (Node<T, L>)n.Clone()).ToArray();
			_nodeIndex = new Dictionary<L, int>(other._nodeIndex);
		}

		public object Clone() {
			return new Graph<T, L, P>(this);
		}

		public bool TryGetNodeIndex(L label, out System.Int32 nodeIndex) {
			return _nodeIndex.TryGetValue(label, out nodeIndex);
		}

		public System.Int32 GetNodeIndex(L label) {
			// Throws KeyNotFoundException for an unknown label; TryGetNodeIndex avoids that.
			return _nodeIndex[label];
		}

		public Node<T, L> GetNode(L label) {
			return nodes[GetNodeIndex(label)];
		}

		public bool TryGetNode(L label, out Node<T, L> node) {
			int index;
			if (TryGetNodeIndex(label, out index)) {
				node = nodes[index];
				return true;
			}
			node = default(Node<T, L>);
			return false;
		}

		public override string ToString() {
			StringBuilder builder = new StringBuilder();
			foreach (var node in nodes) {
				builder.AppendLine(node.ToString());
			}
			return builder.ToString();
		}

		public String ToDot() {
			StringBuilder builder = new StringBuilder();
			builder.AppendLine("digraph g {");
			builder.AppendLine("node [shape=circle, pin=true];");
			foreach (var node in nodes) {
				builder.AppendFormat("{0} [label=\"{1}\", pos=\"{2},{3}\"];", node.index, node.label, node.x, node.z);
				builder.AppendLine();
				for (int i = 0; i < node.connections.Length; i++) {
					var connection = node.connections[i];
					builder.AppendFormat("{0} -> {1} [label=\"{2}\"];", connection.fromIndex, connection.toIndex, connection.cost);
					builder.AppendLine();
				}
			}
			builder.AppendLine("}");
			return builder.ToString();
		}
	}
}
