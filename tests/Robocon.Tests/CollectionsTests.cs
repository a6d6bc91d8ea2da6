/*
 * Tests for PriorityQueue and DependencyGraph from BridaFen.Collections. The queue tests add items
 * with a salience and an optional list of items they wait on. They then read the order either by
 * enumerating the queue, which keeps its items, or by emptying it through Drain. A dependency
 * always comes out before the item waiting on it and is lifted to that item's priority. The graph
 * tests check that a node's callback runs only after its dependencies are satisfied, and that
 * registering or unregistering refuses changes that would leave a dependency dangling.
 */
using System;
using System.Collections.Generic;
using BridaFen.Collections;
using Xunit;

namespace Robocon.Tests
{
    public class CollectionsTests
    {
        [Fact]
        public void Dequeue_LetsADependencyOutBeforeTheItemWaitingOnIt()
        {
            var queue = new PriorityQueue<string>();
            queue.Add("b", 1);
            queue.Add("c", 5);
            queue.Add("a", 10, new[] { "b" });

            // Alone, the saliences would give a, c, b; "a" waits on "b" and lends it its priority.
            Assert.Equal(new[] { "b", "a", "c" }, Drain(queue));
        }

        [Fact]
        public void SalienceChange_ReordersTheQueue_AndLiftsTheDependencies()
        {
            var queue = new PriorityQueue<string>();
            queue.Add("b", 1);
            queue.Add("c", 4);
            queue.Add("a", 2, new[] { "b" });
            // Enumerating shows the order without taking anything out. a (2) waits on b (1), so b
            // is lifted to sit just before a, while c (4) leads.
            Assert.Equal(new[] { "c", "b", "a" }, queue);

            // Raising a to 5 lifts b with it, so both now come out ahead of c (4).
            queue.UpdateSalience("a", 5);

            Assert.Equal(new[] { "b", "a", "c" }, Drain(queue));
        }

        [Fact]
        public void Remove_UnlinksTheItem_SoItsDependencyFallsBack()
        {
            var queue = new PriorityQueue<string>();
            queue.Add("b", 1);
            queue.Add("c", 3);
            queue.Add("a", 5, new[] { "b" });

            Assert.True(queue.Remove("a"));
            // The item is already gone, so the second Remove returns false.
            Assert.False(queue.Remove("a"));

            // With a unlinked, b keeps only its own salience of 1 and falls behind c (3).
            Assert.Equal(new[] { "c", "b" }, Drain(queue));
        }

        [Fact]
        public void Queue_RejectsUnknownDependencies_AndRemovingAnItemOthersWaitOn()
        {
            var queue = new PriorityQueue<string>();
            queue.Add("b", 1);

            // An unknown dependency throws exactly Exception and leaves the queue as it was.
            Assert.Throws<Exception>(() => queue.Add("a", 1, new[] { "missing" }));
            Assert.Equal(new[] { "b" }, queue);

            queue.Add("a", 1, new[] { "b" });
            // a waits on b, so b cannot be removed. The failed call leaves both items in place.
            Assert.Throws<InvalidOperationException>(() => queue.Remove("b"));
            // Both have salience 1, and b still comes first because a depends on it.
            Assert.Equal(new[] { "b", "a" }, Drain(queue));
        }

        [Fact]
        public void DependencyGraph_CallsBackANodeOnlyOnceItsDependenciesAreSatisfied()
        {
            var graph = new DependencyGraph();
            var called = new List<string>();
            // The callback receives the node, and its id names it.
            graph.Register("a", new string[0], p => called.Add(p.id));
            graph.Register("b", new[] { "a" }, p => called.Add(p.id));

            // b depends on a, which is not satisfied yet, so no callback runs.
            graph.Satisfy("b");
            Assert.Empty(called);

            graph.Satisfy("a");
            // Satisfying a calls a back first, then b, whose last dependency is now met.
            Assert.Equal(new[] { "a", "b" }, called);
        }

        [Fact]
        public void DependencyGraph_RejectsMissingDependencies_AndUnregisteringANodeOthersNeed()
        {
            var graph = new DependencyGraph();
            graph.Register("a", new string[0], null);

            // The failed registration leaves no trace of b.
            Assert.Throws<ArgumentException>(() => graph.Register("b", new[] { "missing" }, null));
            Assert.False(graph.IsRegistered("b"));

            graph.Register("b", new[] { "a" }, null);
            // b needs a, so a cannot be unregistered and stays registered.
            Assert.Throws<ArgumentException>(() => graph.Unregister("a"));
            Assert.True(graph.IsRegistered("a"));
        }

        /// <summary>
        /// Dequeues until IsEmpty and returns the items in the order they came out. The queue is
        /// left empty.
        /// </summary>
        private static List<string> Drain(PriorityQueue<string> queue)
        {
            var order = new List<string>();
            while (!queue.IsEmpty)
            {
                order.Add(queue.Dequeue());
            }
            return order;
        }
    }
}
