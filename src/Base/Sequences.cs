namespace Fentevan.Base
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Design;
    using System.Diagnostics.Contracts;
    using System.Linq;

    /// <summary>
    /// Provides extension methods to work with any type of sequence.
    /// </summary>
    public static class Sequences
    {
        #region ToString Extensions

        /// <summary>
        /// Returns a projection projecting each element of a sequence to a string value.
        /// </summary>
        /// <typeparam name="TSource">The type of the sequence element.</typeparam>
        /// <param name="source">The sequence to get the string projection from.</param>
        /// <returns>A sequence of string values.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>,</exception>
        [Pure]
        public static IEnumerable<string> ToStrings<TSource>(this IEnumerable<TSource> source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);
            // OrEmpty only protects Count from a null result. Each Count call enumerates source
            // again, so the postcondition doubles the work on a sequence that is expensive to walk
            // or can be walked only once.
            Contract.Ensures(Contract.Result<IEnumerable<string>>().OrEmpty().Count() == source.Count());

            // Select is lazy, so ToString runs on each enumeration, and a null item throws
            // NullReferenceException only at that point.
            return source.Select(item => item.ToString());
        }

        /// <summary>
        /// Returns a projected array projecting each element of a sequence to a string value.
        /// </summary>
        /// <typeparam name="TSource">The type of the sequence element.</typeparam>
        /// <param name="source">The sequence to get the string projection from.</param>
        /// <returns>An array of string values.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>,</exception>
        [Pure]
        public static string[] ToStringArray<TSource>(this IEnumerable<TSource> source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Ensures(Contract.Result<string[]>() != null);
            Contract.Ensures(Contract.Result<string[]>().Length == source.Count());

            // ToArray forces every element's ToString right away, unlike ToStrings, so a null item
            // throws here.
            return source.ToStrings().ToArray();
        }

        /// <summary>
        /// Returns a projected string projecting each element of a sequence to a string value.
        /// </summary>
        /// <typeparam name="TSource">The type of the sequence element.</typeparam>
        /// <param name="source">The sequence to get the string projection from.</param>
        /// <returns>The projected string representing a sequence with each item represented in the similar projected manner.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>,</exception>
        [Pure]
        public static string ToSequenceString<TSource>(this IEnumerable<TSource> source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Ensures(Contract.Result<String>() != null);

            // An empty sequence gives "{}", and {1, 2} gives "{1, 2}". Items that print with
            // commas or braces are not escaped.
            return "{" + Strings.Join(source.ToStrings(), ", ") + "}";
        }

        /// <summary>
        /// Returns the hash code of a sequence value, which is based on the hash codes of each item.
        /// </summary>
        /// <typeparam name="TSource">The type of the sequence element.</typeparam>
        /// <param name="source">The sequence to get the hash code from.</param>
        /// <returns>The hash code of the whole sequence.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>,</exception>
        [Pure]
        public static int GetSequenceHashCode<TSource>(this IEnumerable<TSource> source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            // Each step multiplies the running value by 397 before adding the next item's hash, so
            // order matters: {1, 2} gives 1 * 397 + 2 = 399 and {2, 1} gives 2 * 397 + 1 = 795. An
            // empty sequence hashes to 0. A null item throws when GetHashCode is called on it.
            return source.Aggregate(0, (v, i) => v * 397 + i.GetHashCode());
        }

        /// <summary>
        /// Returns a cloned sequence, which all items are just new instances cloned from <paramref name="source"/>.
        /// </summary>
        /// <typeparam name="TSource">The type of the sequence element, which should support the <see cref="ICloneable"/> interface.</typeparam>
        /// <param name="source">The sequence to clone from.</param>
        /// <returns>The cloned instance of <paramref name="source"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>,</exception>
        [Pure]
        public static IEnumerable<TSource> SequenceClone<TSource>(this IEnumerable<TSource> source)
            where TSource : ICloneable
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Ensures(Contract.Result<IEnumerable<TSource>>() != null);
            Contract.Ensures(Contract.Result<IEnumerable<TSource>>().Count() == source.Count());

            // The clones are built lazily, so each enumeration produces a new set of cloned
            // instances.
            return source.Select(s => Objects.CloneTyped(s));
        }

        #endregion

        #region ForEach Extension

        /// <summary>
        /// Performs the specified <paramref name="elementAction"/> on each element of the sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the sequence element.</typeparam>
        /// <param name="source">The sequence to perform the action on.</param>
        /// <param name="elementAction">The action to perform on each element of the sequence.</param>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> or <paramref name="elementAction"/> is <see langword="null"/>,</exception>
        /// <remarks>
        /// This extension method performs the very same work as <see cref="List{T}.ForEach"/> but extends the sequences of all type.
        /// </remarks>
        public static void ForEach<TSource>(this IEnumerable<TSource> source, Action<TSource> elementAction)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(elementAction != null, "elementAction != null");

            // Iteration runs in sequence order, and an exception from elementAction stops it,
            // leaving earlier actions applied.
            foreach (var item in source)
            {
                elementAction(item);
            }
        }

        #endregion

        #region Compare Extensions

        /// <summary>
        /// Compares two sequences for equality as sets, allowing either of them to be <see langword="null"/>.
        /// </summary>
        /// <param name="source">The one source to compare.</param>
        /// <param name="other">The other source to compare.</param>
        /// <returns><see langword="true"/> if both contain the same set of items or both are <see langword="null"/>; <see langword="false"/> otherwise.</returns>
        /// <remarks>
        /// This extension compares gently two sets that can be <see langword="null"/>, in which case, they will be considered
        /// equal if both are <see langword="null"/>.
        /// </remarks>
        public static bool SetEqual<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> other)
        {
            // ReferenceEquals avoids calling any user-defined == operator on the sequence types.
            // Two nulls are equal, and null versus non-null is not.
            if (ReferenceEquals(source, null))
            {
                return ReferenceEquals(other, null);
            }
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // Only source goes into the hash set. HashSet.SetEquals then ignores order and
            // duplicates on both sides, so {1, 1, 2} equals {2, 1}. The default equality comparer
            // of TSource is used.
            return new HashSet<TSource>(source).SetEquals(other);
        }

        /// <summary>
        /// Returns the hash code of a set, which is the summary value of each hask code of every item no metter what their order are.
        /// </summary>
        /// <typeparam name="TSource">The type of the items in the set.</typeparam>
        /// <param name="source">The set to get the hash code from.</param>
        /// <returns>The hash code of <paramref name="source"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>,</exception>
        [Pure]
        public static int GetSetHashCode<TSource>(this IEnumerable<TSource> source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            // Addition is commutative, so any order of the same items gives the same hash,
            // matching SetEqual. unchecked lets the sum wrap around instead of throwing when a
            // checked build overflows. Duplicates are added once per occurrence, so {1, 1} and {1}
            // can hash differently even though SetEqual treats them as equal. A null item throws.
            return source.Aggregate(0, (v, i) => unchecked(v + i.GetHashCode()));
        }

        #endregion

        #region To ReadOnly Extensions

        /// <summary>
        /// Converts the source sequence into a read-only collection.
        /// </summary>
        /// <typeparam name="TSource">The type of the item of the sequence.</typeparam>
        /// <param name="source">The source sequence to convert the read-only collection from.</param>
        /// <returns>The read-only collection cast and converted from the source sequence.</returns>
        /// <remarks>
        /// This method does not check if the source is <see langword="null"/>, because it internally uses the LINQ <see cref="Enumerable.ToArray{TSource}"/>
        /// method, which will throws <see cref="ArgumentNullException"/> if it is <see langword="null"/>.
        /// </remarks>
        [Pure]
        public static ReadOnlyCollection<TSource> ToReadOnly<TSource>(this IEnumerable<TSource> source)
        {
            Contract.Ensures(Contract.Result<ReadOnlyCollection<TSource>>() != null);
            // ValueAtReturn reads source as it is when the method returns, so the count is
            // compared against the same sequence the collection was built from.
            Contract.Ensures(Contract.Result<ReadOnlyCollection<TSource>>().Count == Contract.ValueAtReturn(out source).Count());

            // ToArray takes a snapshot, so later changes to source do not show through the
            // read-only wrapper.
            return new ReadOnlyCollection<TSource>(source.ToArray());
        }

        #endregion

        #region Compare Non-Generic Extensions

        /// <summary>
        /// Compares two weakly-typed sequences for equality by comparing every items in the sequences.
        /// </summary>
        /// <param name="source">The sequence to compare.</param>
        /// <param name="other">The sequence to compare to.</param>
        /// <returns><see langword="true"/> if all items are equal; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> or <paramref name="other"/> is <see langword="null"/>.</exception>
        public static bool SequenceEqual(this IEnumerable source, IEnumerable other)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(other != null, "other != null");

            // Cast<object> only boxes the items. The comparison is ordered and element-wise, so
            // {1, 2} and {2, 1} differ, and so do sequences of different length.
            return Enumerable.SequenceEqual(source.Cast<object>(), other.Cast<object>());
        }

        /// <summary>
        /// Compares two weakly-typed sequences for equality as sets by comparing every items.
        /// </summary>
        /// <param name="source">The set to compare.</param>
        /// <param name="other">The set to compare to.</param>
        /// <returns><see langword="true"/> if all items exist as sets; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> or <paramref name="other"/> is <see langword="null"/>.</exception>
        public static bool SetEqual(this IEnumerable source, IEnumerable other)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(other != null, "other != null");

            // Items are compared as objects, so value types are boxed and equality falls back to
            // the default comparer for object, which is their Equals override.
            return source.Cast<object>().SetEqual(other.Cast<object>());
        }

        #endregion

        #region Search Extensions

        /// <summary>
        /// Searches for the specified item that, when returns, specifies the index of the first occurrence if found; or <see langword="null"/>
        /// otherwise.
        /// </summary>
        /// <typeparam name="TSource">The type of the items to search.</typeparam>
        /// <param name="source">The sequence to search in.</param>
        /// <param name="item">The item to search in.</param>
        /// <returns>The index of the first occurrence if found; <see langword="null"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>.</exception>
        /// <remarks>
        /// This method uses <see cref="Object.Equals(Object,Object)"/> to compare item; for customized compare behavior,
        /// please use <see cref="IndexOf{TSource}(IEnumerable{TSource},TSource,IEqualityComparer{TSource})"/> version.
        /// </remarks>
        [Pure]
        public static int? IndexOf<TSource>(this IEnumerable<TSource> source, TSource item)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            // Object.Equals handles a null item or null elements without throwing, so null can be
            // searched for.
            return source.IndexOf(o => Object.Equals(o, item));
        }

        /// <summary>
        /// Searches for the specified item that, when returns, specifies the index of the first occurrence if found; or <see langword="null"/>
        /// otherwise.
        /// </summary>
        /// <typeparam name="TSource">The type of the items to search.</typeparam>
        /// <param name="source">The sequence to search in.</param>
        /// <param name="item">The item to search in.</param>
        /// <param name="comparer">The comparer to compare the items.</param>
        /// <returns>The index of the first occurrence if found; <see langword="null"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>.</exception>
        [Pure]
        public static int? IndexOf<TSource>(this IEnumerable<TSource> source, TSource item, IEqualityComparer<TSource> comparer)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(comparer != null, "comparer != null");

            return source.IndexOf(o => comparer.Equals(o, item));
        }

        /// <summary>
        /// Searches for an item that matches the conditions defined by the specified predicate, and returns the first occurrence
        /// index within the entire element.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements to search an index in.</typeparam>
        /// <param name="source">The sequence to search in.</param>
        /// <param name="predicate">The predicate that searches an item by.</param>
        /// <returns>An <see langword="int"/> value as the index of the first occurrence within the sequence; or <see langword="null"/> if cannot find.</returns>
        [Pure]
        public static int? IndexOf<TSource>(this IEnumerable<TSource> source, Func<TSource, Boolean> predicate)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(predicate != null, "predicate != null");

            var index = 0;
            // The index counts every element, matched or not, so it stays zero-based over the
            // whole sequence. Enumeration stops at the first match, so elements after it are never
            // read.
            foreach (var item in source)
            {
                if (predicate(item))
                    return index;
                // The counter is an int, so a sequence with more than int.MaxValue elements would
                // overflow it.
                ++index;
            }
            return null;
        }

        /// <summary>
        /// Searches for the specified item and returns the zero-based indexes of all occurrences if found.
        /// </summary>
        /// <typeparam name="TSource">The type of the items to search.</typeparam>
        /// <param name="source">The sequence to search in.</param>
        /// <param name="item">The item to search in.</param>
        /// <returns>The zero-based indexes of all occurrences; or an empty sequence if not found.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>.</exception>
        /// <remarks>
        /// This method uses <see cref="Object.Equals(Object,Object)"/> to compare item; for customized compare behavior,
        /// please use <see cref="IndexesOfAll{TSource}(IEnumerable{TSource},TSource,IEqualityComparer{TSource})"/> version.
        /// </remarks>
        public static IEnumerable<int> IndexesOfAll<TSource>(this IEnumerable<TSource> source, TSource item)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Ensures(Contract.Result<IEnumerable<int>>() != null);
            Contract.Ensures(Contract.Result<IEnumerable<int>>().Count() <= Contract.ValueAtReturn(out source).Count());

            return source.IndexesOfAll(i => Object.Equals(i, item));
        }

        /// <summary>
        /// Searches for the specified item and returns the zero-based indexes of all occurrences if found.
        /// </summary>
        /// <typeparam name="TSource">The type of the items to search.</typeparam>
        /// <param name="source">The sequence to search in.</param>
        /// <param name="item">The item to search in.</param>
        /// <param name="comparer">The comparer to compare items.</param>
        /// <returns>The zero-based indexes of all occurrences; or an empty sequence if not found.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>.</exception>
        public static IEnumerable<int> IndexesOfAll<TSource>(this IEnumerable<TSource> source, TSource item, IEqualityComparer<TSource> comparer)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(comparer != null, "comparer != null");
            Contract.Ensures(Contract.Result<IEnumerable<int>>() != null);
            Contract.Ensures(Contract.Result<IEnumerable<int>>().Count() <= Contract.ValueAtReturn(out source).Count());

            return source.IndexesOfAll(i => comparer.Equals(i, item));
        }

        /// <summary>
        /// Searches for all items matches the conditions defined by the specified predicate, and returns the zero-based index of each
        /// item within the entire element.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements to search indexes in.</typeparam>
        /// <param name="source">The sequence to search in.</param>
        /// <param name="predicate">The predicate that searches items by.</param>
        /// <returns>A sequence of <see langword="int"/> that represent the indexes of all items within the sequence if found; or an empty sequence if cannot find.</returns>
        public static IEnumerable<int> IndexesOfAll<TSource>(this IEnumerable<TSource> source, Func<TSource, Boolean> predicate)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(predicate != null, "predicate != null");
            Contract.Ensures(Contract.Result<IEnumerable<int>>() != null);
            Contract.Ensures(Contract.Result<IEnumerable<int>>().Count() <= Contract.ValueAtReturn(out source).Count());

            var index = 0;
            // This is an iterator, so the source null check and the predicate calls wait until
            // enumeration. A match does not skip ahead, so {1, 2, 1} searched for 1 gives 0 and 2.
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    yield return index;
                }
                ++index;
            }
        }

        #endregion

        #region Non-Generic Linq Extensions

        /// <summary>
        /// Returns the only element of a legacy or weakly-typed sequence of a particular type, and throws an exception
        /// if there not exactly one element in the sequence.
        /// </summary>
        /// <typeparam name="TItem">The type of the element in the sequence.</typeparam>
        /// <param name="source">The sequence to return the single element of.</param>
        /// <returns>The single element with the specified type in the input sequence.</returns>
        public static TItem Single<TItem>(this IEnumerable source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            // OfType filters out elements of other types and nulls before Single runs, so an empty
            // filtered result throws, and so does more than one matching element.
            return source.OfType<TItem>().Single();
        }

        /// <summary>
        /// Returns the only element of a legacy or weakly-typed sequence of a particular type, or a default value if the sequence
        /// contains no elements.
        /// </summary>
        /// <typeparam name="TItem">The type of the element in the sequence.</typeparam>
        /// <param name="source">The sequence to return the single element of, or a default value if the sequence contains no element.</param>
        /// <returns>
        /// The single element of the input sequence with the specified type,
        /// or default value if the sequence contains no element.
        /// </returns>
        public static TItem SingleOrDefault<TItem>(this IEnumerable source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            // When there is no element of TItem this returns default(TItem), but more than one
            // matching element still throws.
            return source.OfType<TItem>().SingleOrDefault();
        }

        /// <summary>
        /// Returns the first element of a legacy or weakly-typed sequence of a particular type.
        /// </summary>
        /// <typeparam name="TItem">The type of the element in the sequence.</typeparam>
        /// <param name="source">The sequence to return the first element of.</param>
        /// <returns>The first element with the specified type in the input sequence.</returns>
        public static TItem First<TItem>(this IEnumerable source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            return source.OfType<TItem>().First();
        }

        /// <summary>
        /// Returns the first element of a legacy or weakly-typed sequence of a particular type, or a default value if the sequence
        /// contains no elements.
        /// </summary>
        /// <typeparam name="TItem">The type of the element in the sequence.</typeparam>
        /// <param name="source">The sequence to return the first element of, or a default value if the sequence contains no element.</param>
        /// <returns>The first element with the specified type in the input sequence, or a default value if the sequence contains no element.</returns>
        public static TItem FirstOrDefault<TItem>(this IEnumerable source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            return source.OfType<TItem>().FirstOrDefault();
        }

        /// <summary>
        /// Determines whether a legacy or weakly-typed sequence contains any items of a particular type at all.
        /// </summary>
        /// <typeparam name="TItem">The type of the elements of the sequence.</typeparam>
        /// <param name="source">The sequence to determine if any items are included of the particular type.</param>
        /// <returns><see langword="true"/> if the source sequnce contains any items of a particular type; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>.</exception>
        public static bool Any<TItem>(this IEnumerable source)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            return source.OfType<TItem>().Any();
        }

        #endregion

        #region Generator Extensions

        /// <summary>
        /// Generates a sequence of particular type that contains only one element specified.
        /// </summary>
        /// <typeparam name="TItem">The type of the element to generate into a sequence.</typeparam>
        /// <param name="item">The single element to generate a sequence from.</param>
        /// <returns>A sequence that contains only one specified element.</returns>
        public static IEnumerable<TItem> Singleton<TItem>(TItem item)
        {
            // Because this is an iterator, item is captured and the sequence can be enumerated
            // again with the same single value each time.
            yield return item;
        }

        /// <summary>
        /// Returns an empty sequence of a particular type.
        /// </summary>
        /// <typeparam name="TResult">The type of elements of the sequence.</typeparam>
        /// <returns>An empty sequence of type T.</returns>
        /// <remarks>
        /// This method is an alternative to the LINQ Empty sequence generator method.
        /// </remarks>
        /// <seealso cref="Enumerable.Empty{TResult}"/>
        public static IEnumerable<TResult> Empty<TResult>()
        {
            yield break;
        }

        /// <summary>
        /// Returns the sequence itself, or an empty sequence if it is <see langword="null"/>.
        /// </summary>
        /// <typeparam name="TSource">The type of elements of the sequence.</typeparam>
        /// <param name="source">The sequence to return, which can be <see langword="null"/>.</param>
        /// <returns><paramref name="source"/> if it is not <see langword="null"/>; an empty sequence otherwise.</returns>
        public static IEnumerable<TSource> OrEmpty<TSource>(this IEnumerable<TSource> source)
        {
            // This hands back the same instance when it is not null, so changes made through it
            // affect the caller's sequence.
            return source ?? Empty<TSource>();
        }

        #endregion

        #region Prepend And Append Extensions

        /// <summary>
        /// Concatenates an extra sequence with a base sequence to allow prepend mechanism that places all elements of another sequence
        /// before the elements of a base sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of the sequence.</typeparam>
        /// <param name="source">The base sequence to get the elements of.</param>
        /// <param name="extras">The sequence whose elements fill before the elements of the first sequence.</param>
        /// <returns>A new sequence that places all elements of the second sequence before the elements of the first one.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> or <paramref name="extras"/> is <see langword="null"/>.</exception>
        /// <remarks>
        /// See also the LINQ Concat standard query operator.
        /// </remarks>
        public static IEnumerable<TSource> Prepend<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> extras)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(extras != null, "extras != null");

            foreach (var item in extras)
            {
                yield return item;
            }
            foreach (var item in source)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Concatenates an array sequence with a sequence object in order to get a prepending mechanism that fills
        /// the <paramref name="extras"/> on the left side (head) of the result sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of the sequence.</typeparam>
        /// <param name="source">The base sequence to really concatenate with the extra ones.</param>
        /// <param name="extras">The extra array of items to fill before the sequence.</param>
        /// <returns>A new sequence that places all elements of the <paramref name="extras"/> before the elements of the <paramref name="source"/>.</returns>
        public static IEnumerable<TSource> Prepend<TSource>(this IEnumerable<TSource> source, params TSource[] extras)
        {
            return source.Prepend(extras as IEnumerable<TSource>);
        }

        /// <summary>
        /// Concatenates a single item and the sequence object in order to get a prepending mechanism that fills the single
        /// <paramref name="extra"/> on the left side of the result sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of the sequence.</typeparam>
        /// <param name="source">The base sequence to really concatenate with the extra one.</param>
        /// <param name="extra">The extra single item to fill before the sequence.</param>
        /// <returns>A new sequence that places <paramref name="extra"/> at the fronter of the <paramref name="source"/>.</returns>
        public static IEnumerable<TSource> Prepend<TSource>(this IEnumerable<TSource> source, TSource extra)
        {
            return source.Prepend(Singleton(extra));
        }

        /// <summary>
        /// Concatenates an extra sequence with a base sequence to allow appending mechanism that places all elements of another sequence
        /// after the elements of a base sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of the sequence.</typeparam>
        /// <param name="source">The base sequence to get the elements of.</param>
        /// <param name="extras">The sequence whose elements append after the elements of the first sequence.</param>
        /// <returns>A new sequence that places all elements of the second sequence after the elements of the first one.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> or <paramref name="extras"/> is <see langword="null"/>.</exception>
        /// <remarks>
        /// See also the LINQ Concat standard query operator.
        /// </remarks>
        public static IEnumerable<TSource> Append<TSource>(this IEnumerable<TSource> source, IEnumerable<TSource> extras)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(extras != null, "extras != null");

            foreach (var item in source)
            {
                yield return item;
            }
            foreach (var item in extras)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Concatenates an array sequence with a sequence object in order to get a appending mechanism that concatenates
        /// the <paramref name="extras"/> after the the <paramref name="source"/> sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of the sequence.</typeparam>
        /// <param name="source">The base sequence to really concatenate with the extra ones.</param>
        /// <param name="extras">The extra array of items to append after the sequence.</param>
        /// <returns>A new sequence that places all elements of the <paramref name="extras"/> after the elements of the <paramref name="source"/>.</returns>
        public static IEnumerable<TSource> Append<TSource>(this IEnumerable<TSource> source, params TSource[] extras)
        {
            return source.Append(extras as IEnumerable<TSource>);
        }

        /// <summary>
        /// Concatenates a single extra item and the sequence object in order to get a appending mechanism that concatenates the single
        /// <paramref name="extra"/> after the the <paramref name="source"/> sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of the sequence.</typeparam>
        /// <param name="source">The base sequence to really concatenate with the extra single item.</param>
        /// <param name="extra">The extra single item to append after the sequence.</param>
        /// <returns>A new sequence that places all elements of <paramref name="extra"/> after the elements of the <paramref name="source"/>.</returns>
        public static IEnumerable<TSource> Append<TSource>(this IEnumerable<TSource> source, TSource extra)
        {
            return source.Append(Singleton(extra));
        }

        #endregion

        #region Generator and Numerical Cycles

        /// <summary>
        /// Generates a sequence.
        /// </summary>
        /// <typeparam name="TResult">The type of the result sequence elements.</typeparam>
        /// <param name="count">The total number of elements of the result.</param>
        /// <param name="generator">The function to generate every elements in the sequence based upon the index of the element.</param>
        /// <returns>A sequence generated.</returns>
        /// <remarks>
        /// This extension generic method provides a flexibly way to generate any type of sequence based upon the specified element count
        /// and the generator function, as well as generating the index of each element to be generated.
        /// </remarks>
        public static IEnumerable<TResult> Range<TResult>(this int count, Func<int, TResult> generator)
        {
            // The loop runs no times when count is zero or negative, so the result is then empty
            // and does not throw. generator is called once per index on every enumeration, in
            // order 0 to count - 1.
            for (var i = 0; i < count; ++i)
            {
                yield return generator(i);
            }
        }

        /// <summary>
        /// Generates a sequence of <see cref="int"/> values from the very start value to the very end one, both included.
        /// </summary>
        /// <param name="start">The beginning of the sequence.</param>
        /// <param name="end">The end of the sequence.</param>
        /// <returns>A sequence of <see cref="int"/> generated from the specified values.</returns>
        /// <remarks>
        /// This extension method is similar to the Ruby's end-start expression among integers.
        /// </remarks>
        public static IEnumerable<int> RangeTo(this int start, int end)
        {
            Contract.Ensures(Contract.Result<IEnumerable<int>>() != null);

            // start is always yielded first, so the range is never empty and includes both ends.
            // For example, 3.RangeTo(1) yields 3, 2, 1 and 5.RangeTo(5) yields just 5.
            yield return start;
            if (start == end)
                yield break;
            // The step goes toward end in either direction. Because each step is exactly 1, the
            // loop always reaches end and stops, without stepping past it.
            var delta = end > start ? 1 : -1;
            while (start != end)
            {
                start += delta;
                yield return start;
            }
        }

        /// <summary>
        /// Generates a sequence of <see cref="int"/> values, from <c>0</c> to the specified value by a closed-open range
        /// (exclude the specified value).
        /// </summary>
        /// <param name="count">The count of elements to generates <see cref="int"/> values in.</param>
        /// <returns>A sequence of generated values <c>0, 1, 2, ..., (<paramref name="count"/>-1)</c>.</returns>
        /// <remarks>
        /// This extension method is effectly the same as Python's range sequence generator.
        /// </remarks>
        public static IEnumerable<int> Range(this int count)
        {
            Contract.Ensures(Contract.Result<IEnumerable<int>>() != null);

            // This yields 0 through count - 1, so 3.Range() gives 0, 1, 2, and any count of zero
            // or less gives an empty sequence.
            return Range(count, n => n);
        }

        #endregion
    }
}
