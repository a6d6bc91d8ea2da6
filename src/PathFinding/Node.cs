/*
 * Immutable graph node holding an index, label, position, user data and its outgoing connections.
 * Clone copies the fields and clones the data when it implements ICloneable, otherwise copying the
 * reference. The connections array is shared with the clone. ToString prints the index and label,
 * then one line per connection with its target and cost.
 */
namespace BridaFen.PathFinding {
	using System;
	using System.Text;

	public struct Node<T, L> : ICloneable {
		public readonly Int32 index;
		public readonly L label;
		public readonly Single x;
		public readonly Single y;
		public readonly Single z;
		public readonly T data;
		public readonly Connection[] connections;

		public Node(Int32 index, L label, System.Single x, System.Single y, float z, T data, Connection[] connections) {
			this.index = index;
			this.label = label;
			this.x = x;
			this.y = y;
			this.z = z;
			this.data = data;
			this.connections = connections;
		}

		Node(Node<T, L> other) {
			index = other.index;
			label = other.label;
			x = other.x;
			y = other.y;
			z = other.z;
			var cloneable = other.data as ICloneable;
			if (cloneable != null) {
				data = (T)cloneable.Clone();
			} else {
				data = other.data;
			}
			connections = other.connections;
		}

		public object Clone() {
			return new Node<T, L>(this);
		}

		public override string ToString() {
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("{0} [{1}]", index, label);
			for (int i = 0; i < connections.Length; i++) {
				builder.AppendLine();
				var connection = connections[i];
				builder.AppendFormat("  -> {0} ({1})", connection.toIndex, connection.cost);
			}
			return builder.ToString();
		}
	}
}
