using System.Collections.Generic;
using System;
using System.Diagnostics.Contracts;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Net.Mail;

namespace Fentevan.Base
{
    public static class Recursion
    {
        /// <summary>
        /// Enumerates each recursion of some hierarchy when given a navigation method.
        /// </summary>
        /// <typeparam name="TNode">The type of node</typeparam>
        /// <param name="source">The source node</param>
        /// <param name="navigator">A method to get the next node</param>
        /// <param name="includeSelf">true to include the source node; otherwise, false.</param>
        /// <returns>An enumeration of the input node if <paramref name="includeSelf"/> is true followed by each subsequent node.</returns>
        public static IEnumerable<TNode> Navigate<TNode>(
            this TNode source,
            Func<TNode, TNode> navigator,
            bool includeSelf = false)
            where TNode : class
        {
            // The source is never passed to the navigator when includeSelf is false, so the first
            // node yielded is navigator(source); the walk stops at the first null, so a cycle
            // without a null never ends.
            var current = source;
            if (includeSelf) yield return current;
            while ((current = navigator(current)) != null) yield return current;
        }

        /// <summary>
        /// Enumerates each recursion of some hierarchy when given a navigation method.
        /// </summary>
        /// <typeparam name="TNode">The type of node</typeparam>
        /// <param name="source">The source node</param>
        /// <param name="navigator">A method to get all child nodes</param>
        /// <returns>An enumeration of child nodes navigated recursively.</returns>
        public static IEnumerable<TNode> Navigate<TNode>(
            this TNode source,
            Func<TNode, IEnumerable<TNode>> navigator)
        {
            // Passing false explicitly picks the three-argument child overload; leaving it out
            // would not bind to the single-node overload because TNode has no class constraint
            // here.
            return source.Navigate(navigator, false);
        }

        /// <summary>
        /// Enumerates each recursion of some hierarchy when given a navigation method.
        /// </summary>
        /// <typeparam name="TNode">The type of node</typeparam>
        /// <param name="source">The source node</param>
        /// <param name="navigator">A method to get all child nodes</param>
        /// <param name="includeSelf">true to include the source node; otherwise, false.</param>
        /// <returns>An enumeration of the input node if <paramref name="includeSelf"/> is true followed by each child node navigated recursively.</returns>
        public static IEnumerable<TNode> Navigate<TNode>(
            this TNode source,
            Func<TNode, IEnumerable<TNode>> navigator,
            bool includeSelf)
        {
            if (includeSelf) yield return source;
            // Depth-first, pre-order: each child is yielded before its own descendants. Recursion
            // depth follows tree depth and the navigator is called again on every enumeration.
            foreach (var child in navigator(source))
            {
                yield return child;
                // The nested call never includes the child itself again, so no node is yielded
                // twice unless the navigator returns it twice.
                foreach (var node in child.Navigate(navigator))
                    yield return node;
            }
        }
    }

    /// <summary>
    /// Extension helpers for filling collections and for copying name/value pairs into a
    /// dictionary.
    /// </summary>
    public static class Collections
    {
        /// <summary>
        /// Adds each of the given items to a collection.
        /// </summary>
        /// <typeparam name="TList">The type of item</typeparam>
        /// <param name="list">The collection to add to</param>
        /// <param name="items">The items to add</param>
        public static void AddRange<TList>(this ICollection<TList> list, IEnumerable<TList> items)
        {
            Contract.Requires(list != null);
            Contract.Requires(items != null);

            foreach (var item in items)
                list.Add(item);
        }

        /// <summary>
        /// Clears a collection and fills it with the given items.
        /// </summary>
        /// <typeparam name="TList">The type of item</typeparam>
        /// <param name="list">The collection to replace the contents of</param>
        /// <param name="items">The new items</param>
        public static void Replace<TList>(this ICollection<TList> list, IEnumerable<TList> items)
        {
            Contract.Requires(list != null);
            Contract.Requires(items != null);

            // Clearing first means that if items is a lazy query over the same list, it is
            // evaluated against the emptied list.
            list.Clear();
            list.AddRange(items);
        }

        /// <summary>
        /// Copies the keys and values of a name/value collection into a dictionary.
        /// </summary>
        /// <param name="source">The collection to copy</param>
        /// <returns>A dictionary holding each key with its value.</returns>
        public static IDictionary<string, string> ToDictionary(this NameValueCollection source)
        {
            Contract.Requires(source != null);

            // Keys that differ only by case stay separate dictionary keys because the default
            // comparer is case-sensitive; a null key in AllKeys makes ToDictionary throw.
            // Multi-valued keys keep the comma-joined string the indexer returns.
            return source.AllKeys.ToDictionary(s => s, s => source[s]);
        }
    }
}
