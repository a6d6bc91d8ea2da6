/*
 * Collects nodes keyed by label in a sorted dictionary, lets their position and data be read or
 * changed, and then turns them into a Graph. NodeMemento is a class, so the setters change the
 * stored entry in place. IEnumerable plus Add allows collection-initializer syntax, and
 * enumerating yields label/memento pairs.
 */
namespace BridaFen.PathFinding {
	using System.Collections.Generic;
	using System;
	using System.Linq;
	using System.Collections;

	public class GraphBuilder<T, L, P> : IEnumerable {
		readonly NodeNeighborFinder<T, L, P>.Delegate _nodeNeighborFinder;
		readonly ConnectionCostCalculator<T, L>.Delegate _connectionCostCalculator;
		readonly IEqualityComparer<L> _labelEqualityComparer;
		readonly SortedDictionary<L, NodeMemento> _mementos;

		public GraphBuilder(NodeNeighborFinder<T, L, P>.Delegate nodeNeighborFinder = null,
			ConnectionCostCalculator<T, L>.Delegate connectionCostCalculator = null, IComparer<L> labelComparer = null,
			IEqualityComparer<L> labelEqualityComparer = null) {
			_nodeNeighborFinder = nodeNeighborFinder ?? NodeNeighborFinder<T, L, P>.Null;
			_connectionCostCalculator = connectionCostCalculator ?? ConnectionCostCalculator<T, L>.Null;
			_labelEqualityComparer = labelEqualityComparer ?? EqualityComparer<L>.Default;
			// A null labelComparer makes SortedDictionary fall back to the default ordering of L.
			_mementos = new SortedDictionary<L, NodeMemento>(labelComparer);
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return _mementos.GetEnumerator();
		}

		public IEnumerable<L> Nodes {
			get {
				return _mementos.Keys;
			}
		}

		public void Add(L nodeLabel, System.Single nodeX, System.Single nodeY, System.Single nodeZ, T nodeData) {
			var memento = new NodeMemento {
				index = -1,
				label = nodeLabel,
				x = nodeX,
				y = nodeY,
				z = nodeZ,
				data = nodeData,
				neighborhood = null
			};
			// Adding the same label twice throws, because SortedDictionary.Add rejects duplicate
			// keys.
			_mementos.Add(memento.label, memento);
		}

		public bool SetNodePosition(L label, System.Single x, System.Single y, float z) {
			NodeMemento memento;
			if (_mementos.TryGetValue(label, out memento)) {
				memento.x = x;
				memento.y = y;
				memento.z = z;
				return true;
			}
			return false;
		}

		public bool GetNodePosition(L label, out System.Single x, out System.Single y, out float z) {
			x = y = z = 0;
			NodeMemento memento;
			if (_mementos.TryGetValue(label, out memento)) {
				x = memento.x;
				y = memento.y;
				z = memento.z;
				return true;
			}
			return false;
		}

		public bool GetNodeData(L label, out T data) {
			NodeMemento memento;
			data = default(T);
			if (_mementos.TryGetValue(label, out memento)) {
				data = memento.data;
				return true;
			}
			return false;
		}

		public bool SetNodeData(L label, T data) {
			NodeMemento memento;
			if (_mementos.TryGetValue(label, out memento)) {
				memento.data = data;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Makes a Graph of every added node: indices follow the label order, each node's neighbours
		/// come from the neighbour finder (null meaning none) and each connection's cost from the cost
		/// calculator. A neighbour label that was never added throws.
		/// </summary>
		public Graph<T, L, P> Build() {
			var index = 0;
			foreach (var memento in _mementos.Values) {
				// Every node is numbered before any connection is made, because CreateConnection
				// reads the target's index. For example, labels added as C, A, B get A=0, B=1,
				// C=2.
				memento.index = index++;
			}
			foreach (var memento in _mementos.Values) {
				// The finder receives this builder, so it can read other nodes' positions and data
				// through the getters.
				var neighborhood = _nodeNeighborFinder(this, memento.label, memento.x, memento.y, memento.z, memento.data);
				memento.neighborhood = neighborhood != null ? neighborhood.ToArray() : new L[0];
			}
			var nodes = _mementos.Values.Select(m => new Node<T, L>(m.index, m.label, m.x, m.y, m.z, m.data,
				GetNodeNeighborhood(m.label).Select(n => CreateConnection(m.label, n)).ToArray())).ToArray();
			return new Graph<T, L, P>(nodes, _labelEqualityComparer);
		}

		private Connection CreateConnection(L fromLabel, L toLabel) {
			NodeMemento fromMemento = _mementos[fromLabel];
			// A neighbour label that was never added fails here with KeyNotFoundException.
			NodeMemento toMemento = _mementos[toLabel];
			var cost = _connectionCostCalculator(fromMemento.label, fromMemento.x, fromMemento.y, fromMemento.z, fromMemento.data, toMemento.label, toMemento.x, toMemento.y, toMemento.z, toMemento.data);
			return new Connection(fromMemento.index, toMemento.index, cost);
		}

		private IEnumerable<L> GetNodeNeighborhood(L n) {
			NodeMemento memento;
			if (!_mementos.TryGetValue(n, out memento)) {
				throw new Exception(String.Format("Missing node: {0}", n));
			}
			return memento.neighborhood;
		}

		class NodeMemento {
			public Int32 index;
			public L label;
			public float x, y, z;
			public T data;
			public L[] neighborhood;

			public override string ToString() {
				return string.Format("index: {0}, label: {1}, x: {2}, y: {3}, z: {4}, data: {5}, neighborhood: {6}",
					index, label, x, y, z, data, string.Join(", ", neighborhood.Select(c => c.ToString()).ToArray()));
			}
		}
	}
}
