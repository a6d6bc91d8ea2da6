/*
 * Keeps a directed graph of nodes keyed by ID, in which each node lists the nodes it depends on
 * and runs its callback once it and all its dependencies are satisfied. Register accepts only
 * dependencies that are already registered, so a node can never depend on itself or on a node
 * added later, and the graph stays acyclic as it is built. Satisfy calls Notify, which runs a
 * ready node's callback once, marks it completed and then retries each dependent, so one Satisfy
 * can cascade down the graph. Unsatisfy and Uncomplete reset that state, and VisitFrom walks the
 * graph depth-first in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Collections
{
    /// <summary>
    /// <see cref="string"/>型をIDに持つ依存関係を扱うクラス。
    /// </summary>
    /// <typeparam name="TPayload">
    /// <see cref="DependencyGraph{TID,TPayload}"/>へ登録した時に返される
    /// <see cref="DependencyGraph{TID,TPayload}.Package"/>型が持つ<br />
    /// <see cref="DependencyGraph{TID,TPayload}.Package.payload"/>の型。
    /// </typeparam>
    public class DependencyGraph<TPayload> : DependencyGraph<string, TPayload>
    {
        public DependencyGraph() : base()
        {
        }
    }

    /// <summary>
    /// <see cref="string"/>型をIDに、<see cref="object"/>型を値に持つ
    /// 依存関係を扱うクラス。
    /// </summary>
    public class DependencyGraph : DependencyGraph<string, object>
    {
        public DependencyGraph() : base()
        {
        }
    }

    /// <summary>
    /// 依存関係を扱うクラス。
    /// </summary>
    /// <remarks>
    /// このクラスは<see href="http://en.wikipedia.org/wiki/Directed_acyclic_graph">dag</see>
    /// （有向非巡回グラフ）を扱います。
    /// </remarks>
    /// <typeparam name="TID">ノード名として使用する型</typeparam>
    /// <typeparam name="TPayload">ノードが持つ値の型。</typeparam>
    public class DependencyGraph<TID, TPayload>
    {
        /// <summary>
        /// Holds every registered node by ID; the dependency and dependent lists hold only IDs, so
        /// every link is resolved through this dictionary.
        /// </summary>
        private Dictionary<TID, Node> _items;

        public DependencyGraph()
        {
            _items = new Dictionary<TID, Node>();
        }

        public int Count
        {
            get { return _items.Count; }
            private set { }
        }

        /// <summary>
        /// ノードを登録し、依存関係を定義する。
        /// </summary>
        /// <exception cref="ArgumentException">すでに登録済みのノードでないことを保証する。</exception>
        /// <exception cref="ArgumentException">依存関係にあるノードが登録されているかを保証する。</exception>
        /// <param name="nodeId">ノード名。</param>
        /// <param name="dependencies">このノードが依存するノードのリスト。</param>
        /// <param name="callback">返信。</param>
        /// <param name="payload">ノードが持つ値。</param>
        public void Register(TID nodeId, TID[] dependencies, Action<Package> callback, TPayload payload = default(TPayload))
        {
            // Both checks run before anything is changed, so a rejected registration leaves the
            // graph as it was. The dependencies array must not be null; an empty array registers a
            // node with no dependencies.
            if (IsRegistered(nodeId)) throw new ArgumentException(string.Format("Duplicate node {0}.", nodeId), "nodeId");
            foreach (var id in dependencies)
            {
                if (!IsRegistered(id)) throw new ArgumentException(string.Format("Missing dependency: {0}", id), "dependencies");
            }

            // Back-links go into each dependency's dependents list before the new node itself is
            // added to the dictionary.
            RegisterDependents(nodeId, dependencies);
            _items.Add(nodeId, new Node(nodeId, dependencies, callback, payload));

            Notify(nodeId);
        }

        /// <summary>
        /// ノードを満たす。このノードが依存するノード、
        /// またはこのノードに依存するノードは満たされない。
        /// </summary>
        /// <param name="nodeId">満たしたいノード名。</param>
        public void Satisfy(TID nodeId)
        {
            // Setting the flag runs the callback only if every transitive dependency is satisfied
            // too; otherwise the callback waits until a dependency's Notify cascades to this node.
            ValidateNodeId(nodeId);
            _items[nodeId].satisfied = true;
            Notify(nodeId);
        }

        /// <summary>
        /// ノードを登録から解除する。
        /// </summary>
        /// <exception cref="ArgumentException">登録解除対象のノードが登録されていることを保証する。</exception>
        /// <exception cref="ArgumentException">登録解除対象のノードによって依存されるノードが登録から解除されていることを保証する。</exception>
        /// <param name="nodeId">登録解除対象のノード。</param>
        public void Unregister(TID nodeId)
        {
            ValidateNodeId(nodeId);

            var node = _items[nodeId];
            // A node that others depend on cannot be removed, so Unregister never leaves a
            // dependents list pointing at a missing ID.
            if (node.dependents.Count > 0)
            {
                throw new ArgumentException(string.Format("Cannot Unregister node with dependents {0}", nodeId), "nodeId");
            }

            // Removes the back-links that RegisterDependents added to this node's dependencies at
            // registration.
            foreach (var depId in node.dependencies)
            {
                _items[depId].dependents.Remove(nodeId);
            }

            _items.Remove(nodeId);
        }

        /// <summary>
        /// ノードを満たされていない状態にする。
        /// </summary>
        public void Unsatisfy(TID nodeId)
        {
            ValidateNodeId(nodeId);
            // Only the flag is cleared; completed stays true, so Notify will not run the callback
            // again until Uncomplete is used.
            _items[nodeId].satisfied = false;
        }

        /// <summary>
        /// 満たされていない状態にし、返信が行われていない状態にする。
        /// </summary>
        public void Uncomplete(TID nodeId)
        {
            Unsatisfy(nodeId);
            // Resetting completed lets a later Satisfy run this node's callback again, while
            // dependents keep their own completed flags.
            _items[nodeId].completed = false;
        }

        /// <summary>
        /// ノードが登録されているかを判定する。
        /// </summary>
        /// <param name="nodeId">判定対象のノード。</param>
        /// <returns>登録済みであればtrue, 存在しないノードならfalseを返す</returns>
        public bool IsRegistered(TID nodeId)
        {
            return _items.ContainsKey(nodeId);
        }

        /// <summary>
        /// このノードと、その依存関係が充足されているかを判定する。
        /// </summary>
        /// <exception cref="ArgumentException">判定対象の登録されているか判定する</exception>
        /// <param name="nodeId">判定対象のノード。</param>
        public bool IsSatisfied(TID nodeId)
        {
            ValidateNodeId(nodeId);
            var node = _items[nodeId];
            // The check recurses through every transitive dependency and stops at the first false.
            // For example, if C depends on B and B on A, and only C and B are satisfied,
            // IsSatisfied(C) is false. A shared dependency is checked once per path that reaches
            // it.
            return node.satisfied && node.dependencies.All(dependencyId => IsSatisfied(dependencyId));
        }

        /// <summary>
        /// このノードが満たされており、返信済みであるかを判定する。
        /// </summary>
        /// <exception cref="ArgumentException">判定対象が登録されているか判定する。</exception>
        /// <param name="nodeId">判定対象のノード。</param>
        /// <returns>ノードが満たされており返信済みであればtrue, そうでない場合はfalse。</returns>
        public bool IsComplete(TID nodeId)
        {
            ValidateNodeId(nodeId);
            // The completed flag alone is not enough, because Unsatisfy on this node or a
            // dependency leaves it true; rechecking IsSatisfied makes those cases return false.
            return _items[nodeId].completed && IsSatisfied(nodeId);
        }

        /// <summary>
        /// 登録されているノードの依存関係が、すべて登録済みのノードを参照しているか判定する。
        /// </summary>
        /// <returns>すべて登録済みであればtrue, そうでない場合はfalse。</returns>
        public bool IsValid()
        {
            // ValidateNodeId throws on the first unknown ID and the catch turns that into false;
            // links are checked in both directions for every node.
            try
            {
                foreach (var node in _items.Values)
                {
                    foreach (var depId in node.dependencies)
                    {
                        ValidateNodeId(depId);
                    }

                    foreach (var depId in node.dependents)
                    {
                        ValidateNodeId(depId);
                    }
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 依存先を訪れる。
        /// </summary>
        /// <param name="nodeId">出発地点とするノード</param>
        /// <param name="visit">訪れたノードに対して実行する処理</param>
        /// <param name="order">訪れるオーダー</param>
        public void VisitDependencies(
            TID nodeId,
            Action<Package> visit,
            VisitOrder order = VisitOrder.Post)
        {
            VisitFrom(nodeId, visit, order, VisitKind.Dependencies);
        }

        /// <summary>
        /// 依存もとを訪れる。
        /// </summary>
        /// <param name="nodeId">出発地点とするノード</param>
        /// <param name="visit">訪れたノードに対して実行する処理</param>
        /// <param name="order">訪れるオーダー</param>
        public void VisitDependents(
            TID nodeId,
            Action<Package> visit,
            VisitOrder order = VisitOrder.Post)
        {
            VisitFrom(nodeId, visit, order, VisitKind.Dependents);
        }

        /// <summary>
        /// 指定したノードから深さ優先探索を行う。
        /// </summary>
        /// <exception cref="ArgumentException">開始地点が登録されているかを保証する。</exception>
        /// <param name="nodeId">開始地点とするノード。</param>
        /// <param name="visit">訪れたノードに対して実行する処理</param>
        /// <param name="order">訪れるオーダー。</param>
        /// <param name="kind">訪れる際の方法。</param>
        public void VisitFrom(
            TID nodeId,
            Action<Package> visit,
            VisitOrder order = VisitOrder.Post,
            VisitKind kind = VisitKind.Single)
        {
            // The search is depth-first and recursive with no visited set, so a node reachable
            // along two paths is visited once per path. With Single, only the start node is
            // visited.
            ValidateNodeId(nodeId);

            var node = _items[nodeId];
            // With Both, visit runs before and after a node's neighbours. For A depending on B, a
            // Dependencies walk gives A, B, B, A; Pre gives A, B and Post gives B, A.
            if (order == VisitOrder.Pre || order == VisitOrder.Both)
            {
                visit(node.AsPackage());
            }
            // The order and kind pass unchanged into each recursive call, so the whole walk
            // follows one direction.
            switch (kind)
            {
                case VisitKind.Dependents:
                    foreach (var dependentId in node.dependents)
                    {
                        VisitFrom(dependentId, visit, order, kind);
                    }
                    break;
                case VisitKind.Dependencies:
                    foreach (var dependencyId in node.dependencies)
                    {
                        VisitFrom(dependencyId, visit, order, kind);
                    }
                    break;
                default:
                    break;
            }
            if (order == VisitOrder.Post || order == VisitOrder.Both)
            {
                visit(node.AsPackage());
            }
        }

        /// <summary>
        /// Register has already checked that each dependency exists, so looking up each dependency
        /// here cannot throw.
        /// </summary>
        private void RegisterDependents(TID nodeId, TID[] dependencies)
        {
            foreach (var dependencyId in dependencies)
            {
                _items[dependencyId].dependents.Add(nodeId);
            }
        }

        private void ValidateNodeId(TID nodeId)
        {
            if (!IsRegistered(nodeId)) throw new ArgumentException(string.Format("Missing node {0}.", nodeId), "nodeId");
        }

        private void Notify(TID nodeId)
        {
            var node = this._items[nodeId];
            // A node that has no callback, has already completed or is not fully satisfied stops
            // here, and the cascade does not go on through it to its dependents.
            if (node.callback == null) return;
            if (node.completed) return;
            if (!IsSatisfied(nodeId)) return;

            node.callback(node.AsPackage());
            // The flag is set only after the callback returns, which keeps later Notify calls from
            // running it again; if the callback throws, the node stays uncompleted and its
            // dependents are not notified.
            node.completed = true;
            // Each dependent is retried because this node may have been its last unsatisfied
            // dependency.
            foreach (var dependentId in node.dependents)
            {
                Notify(dependentId);
            }
        }

        /// <summary>
        /// 返信時に渡す型。
        /// </summary>
        public struct Package
        {
            /// <summary>
            /// ノード名。
            /// </summary>
            public readonly TID id;
            /// <summary>
            /// ノードが持つ値。
            /// </summary>
            public readonly TPayload payload;
            /// <summary>
            /// このノードが依存するノードのリスト。
            /// </summary>
            public readonly IList<TID> dependencies;
            /// <summary>
            /// このノードに依存するノードのリスト。
            /// </summary>
            public readonly IList<TID> dependents;

            /// <summary>
            /// Both lists are wrapped in read-only views that share storage with the node, so
            /// dependents added later show through a Package that has been kept.
            /// </summary>
            public Package(TID id, TPayload payload, TID[] dependencies, List<TID> dependents)
            {
                this.id = id;
                this.payload = payload;
                this.dependencies = Array.AsReadOnly(dependencies);
                this.dependents = dependents.AsReadOnly();
            }
        }

        /// <summary>
        /// 訪れるネットワークを決定する。プレオーダー、ポストオーダーの順序性は維持される。
        /// </summary>
        public enum VisitKind
        {
            /// <summary>
            /// まわりのノードは訪れない。
            /// </summary>
            Single,
            /// <summary>
            ///  このノードが依存するノードを訪れる。
            /// </summary>
            Dependencies,
            /// <summary>
            /// このノードに依存するノードを訪れる。
            /// </summary>
            Dependents
        }

        /// <summary>
        /// プレオーダーかポストオーダーか、訪問地点でのタイミングを決定する。
        /// </summary>
        public enum VisitOrder
        {
            /// <summary>
            /// ポストオーダーで訪れる。子ノードの依存を先に返信し、続けて親ノードの返信を行う。
            /// </summary>
            Post,
            /// <summary>
            /// プレオーダーで訪れる。親ノードの依存を先に返信し、続けて子ノードの返信を行う。
            /// </summary>
            Pre,
            /// <summary>
            /// プレオーダーとポストオーダー両方の順序で返信を行う。
            /// </summary>
            Both,
        }

        /// <summary>
        /// Holds a node's mutable state and lives only in _items; satisfied and completed both
        /// start false.
        /// </summary>
        private class Node
        {
            public readonly TID id;
            public readonly TID[] dependencies;
            /// <summary>
            /// Grows when later registrations depend on this node and shrinks when Unregister
            /// removes one of them.
            /// </summary>
            public List<TID> dependents;
            public Action<Package> callback;
            public TPayload payload;

            /// <summary>
            /// This flag is set by Satisfy and cleared by Unsatisfy; completed records that the
            /// callback has run, is set by Notify and is cleared by Uncomplete.
            /// </summary>
            public bool satisfied;
            public bool completed;

            public Node(TID id, TID[] dependencies, Action<Package> callback, TPayload payload)
            {
                this.id = id;
                this.dependencies = dependencies;
                this.dependents = new List<TID>();
                this.callback = callback;
                this.payload = payload;
            }

            /// <summary>
            /// A new Package is built on each call, so visitors and callbacks always get the node's
            /// current lists.
            /// </summary>
            public Package AsPackage()
            {
                return new Package(id, payload, dependencies, dependents);
            }
        }
    }
}
