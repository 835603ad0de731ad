using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;

namespace Fentevan.Base{
    public static class Strings
    {
        /// <summary>Joins the elements of a sequence using a specified <paramref name="separator"/>.</summary>
        /// <param name="source">A sequence that contains string objects to be concatenated.</param>
        /// <param name="separator">The separator between elements.</param>
        /// <returns>
        /// A string composed of <paramref name="source"/> elements separated by <paramref name="separator"/>.
        /// If <paramref name="source"/> has no elements, this method returns <see cref="String.Empty"/>.
        /// If <c>source</c> is <c>null</c>, a <see cref="ArgumentNullException" /> is thrown.
        /// </returns>
        public static string Join(this IEnumerable<string> source, string separator = ", ")
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");

            // The sequence is materialised once so the null-element check in the array overload
            // can inspect every item.
            return Join(source.ToArray(), separator);
        }

        /// <summary>Joins the elements of a sequence using a specified <paramref name="separator"/>.</summary>
        /// <param name="source">A sequence that contains string objects to be concatenated.</param>
        /// <param name="separator">The separator between elements.</param>
        /// <returns>
        /// A string composed of <paramref name="source"/> elements separated by <paramref name="separator"/>.
        /// If <paramref name="source"/> has no elements, this method returns <see cref="String.Empty"/>.
        /// If <c>source</c> is <c>null</c>, a <see cref="ArgumentNullException" /> is thrown.
        /// </returns>
        public static string Join(string[] source, string separator = ", ")
        {
            Contract.Requires<ArgumentNullException>(source != null, "source != null");
            Contract.Requires<ArgumentNullException>(separator != null, "separator != null");
            // Null elements are rejected even though string.Join would accept them as empty.
            Contract.Requires<ArgumentNullException>(source.All(s => s != null));
            return string.Join(separator, source);
        }

        /// <summary>
        /// Determines whether a string holds anything other than white-space characters whether
        /// it *is* <c>null</c>, empty, consists of white-space etc.
        /// </summary>
        /// <param name="item">The input string to test (itself can be, and is allowed to be, <c>null</c>).</param>
        /// <returns>
        /// Returns <c>true</c> if <paramref name="item"/> is *not* <c>null</c> and contains at least one character that is not
        /// white space, as defined by <see cref="Char.IsWhiteSpace(char)"/>.
        /// </returns>
        [Pure]
        public static bool IsContent(this string item)
        {
            // Fast path for null and "" so that the Any scan below only runs on real text.
            if (string.IsNullOrEmpty(item))
                return false;
            return item.Any(c => !char.IsWhiteSpace(c));
        }

        /// <summary>
        /// Determines whether a string is empty or consists only of white-space characters whether
        /// it *is* <c>null</c>, empty, consists of white-space etc.
        /// </summary>
        /// <param name="item">The input string (itself can be, and is allowed to be, <c>null</c>).</param>
        /// <returns>
        /// Returns <c>true</c> if <paramref name="item"/> either *is* <c>null</c> or an [entirely] empty string or,
        /// all its characters are white space, as defined by <see cref="Char.IsWhiteSpace(char)"/>. Otherwise 
        /// returns <c>false</c>. Put another way <c>false</c> indicates that a value is suppled.
        /// </returns>
        [Pure]
        public static bool IsNothing(this string item)
        {
            return !item.IsContent();
        }

        /// <summary>
        /// Cuts a string off at a specific length. If the string is shorter, Truncate is a no-op.
        /// </summary>
        /// <param name="item">The string to truncate (cannot be <c>null</c>).</param>
        /// <param name="count">Specifies the maximum number of characters.</param>
        /// <returns>
        /// Returns a truncated or unchanged string (depending on whether it was short or not).
        /// </returns>
        public static string Truncate(this string item, int count)
        {
            Contract.Requires<ArgumentNullException>(item != null);
            Contract.Requires<ArgumentOutOfRangeException>(count > 0);

            // A string of exactly count characters goes through Substring and still comes back
            // whole, e.g. "abc".Truncate(3) is "abc".
            return item.Length < count ? item : item.Substring(0, count);
        }

        /// <summary>
        /// Convert string to a different type.
        /// </summary>
        /// <typeparam name="TResult">The type target to convert into.</typeparam>
        /// <param name="input">The dependent type that must be defined first.</param>
        /// <returns>The converted value.</returns>
        public static TResult To<TResult>(this string input)
        {
            // The cast unboxes, so a null result for a non-nullable TResult cannot happen here;
            // Convert throws instead.
            return (TResult) Conversion.Convert(input, typeof (TResult));
        }

        /// <summary>
        /// Convert string to a different type.
        /// </summary>
        /// <typeparam name="TResult">The type target to convert into.</typeparam>
        /// <param name="input">The dependent type that must be defined first.</param>
        /// <param name="emptyValue">If the input is null or empty, this will be returned instead.</param>
        /// <returns>The converted value.</returns>
        public static TResult To<TResult>(this string input, TResult emptyValue)
        {
            // Whitespace-only input counts as empty as well, so "  ".To(5) returns 5.
            return (TResult) Conversion.Convert(input, typeof (TResult), emptyValue);
        }

        /// <summary>
        /// Convert a sequence of strings to a sequence of a different types.
        /// </summary>
        /// <typeparam name="TResult">The type target to convert into.</typeparam>
        /// <param name="input">The dependent type that must be defined first.</param>
        /// <returns>The converted value.</returns>
        public static IEnumerable<TResult> To<TResult>(this IEnumerable<string> input)
        {
            // Conversion is deferred and runs again on each enumeration; a bad element throws only
            // when it is reached.
            return input.Select(To<TResult>);
        }

        /// <summary>
        /// Convert a sequence of inputs to an array of results.
        /// </summary>
        /// <typeparam name="TResult">The result types into which the inputs are to be converted.</typeparam>
        /// <param name="input">The inputs that, when all converted, form the result array.</param>
        /// <returns>An array where the items are the results of the pairwise conversion of the inputs.</returns>
        public static TResult[] ToArray<TResult>(this IEnumerable<string> input)
        {
            Contract.Requires(input != null);
            return input.To<TResult>().ToArray();
        }

        /// <summary>
        /// Returns a version of an input string converting to human readable form whatever
        /// text is formatted in PascalCase with the assumption that that's what the input
        /// text is.
        /// </summary>
        /// <param name="input">The text to convert to human readable form.</param>
        /// <returns>Returns a new string that is updated accordingly to the information provided in the original text. Yay.</returns>
        public static string FromPascalCase(this string input)
        {
            // The requirement rejects null, empty and whitespace-only input.
            Contract.Requires<ArgumentNullException>(input.IsContent());
            // Only a lowercase letter followed by an uppercase one is split: "OrderLineId" gives
            // "Order Line Id", while runs of capitals such as "HTMLPage" stay joined.
            return _FromPascalCase.Replace(input, m => string.Concat(m.Groups["end"], " ", m.Groups["start"]));
        }

        private static readonly Regex _FromPascalCase = 
            new Regex("(?<end>[a-z])(?<start>[A-Z])", RegexOptions.Compiled);

        }
    }
