/*
 * Lazily walks the graph reached from items through the children callback, yielding each item
 * once, when it is first found; the seen set also stops cycles.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BridaFen.Collections.Extensions
{
	public static class IEnumerable_TraverseExtension
	{
		public static IEnumerable<T> Traverse<T>(
			this IEnumerable<T> items,
			System.Func<T, IEnumerable<T>> children)
		{
			var seen = new HashSet<T>();
			var stack = new Stack<T>();

			foreach (T item in items) {
				if (seen.Contains(item)) {
					continue;
				}
				seen.Add(item);
				stack.Push(item);
				yield return item;

				while (0 < stack.Count) {
					T current = stack.Pop();

					// All unseen children are yielded at once, and the last one pushed is expanded
					// first.
					foreach (T newItem in children(current)) {
						if (seen.Contains(newItem)) {
							continue;
						}
						seen.Add(newItem);
						stack.Push(newItem);
						yield return newItem;
					}
				}
			}
		}
	}
}
