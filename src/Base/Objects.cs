/*
 * Null-safe helpers for disposal, conditional casts, member access, membership tests, typed
 * cloning and string conversion, written as static or extension methods. The To overloads cast
 * their input to string before handing it to Conversion.Convert, and the sequence forms build on
 * the single-value form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;

namespace Fentevan.Base
{
    public static class Objects
    {
        /// <summary>
        /// Sets the caller's variable to null after disposing, so a second call on the same
        /// variable does nothing.
        /// </summary>
        public static void Dispose<TChild>(ref TChild disposable) where TChild : class, IDisposable
        {
            if (disposable == null)
                return;

            disposable.Dispose();
            disposable = null;
        }

        /// <summary>
        /// Only the contract checks the parent; the call forwards to the ref overload above.
        /// </summary>
        public static void Dispose<TChild>(this object parent, ref TChild disposable) where TChild : class, IDisposable
        {
            Contract.Requires(parent != null);
            Dispose(ref disposable);
        }

        /// <summary>
        /// Runs the action only when item is a TCast, and the return value tells whether it ran.
        /// </summary>
        public static bool IsDo<TCast>(this object item, Action<TCast> action) where TCast : class
        {
            Contract.Requires(item != null);
            Contract.Requires(action != null);
            var casted = item as TCast;
            if (casted != null)
            {
                action(casted);
                return true;
            }
            return false;
        }

        /// <summary>
        /// When item is null the selector is not called and null is returned.
        /// </summary>
        public static TResult Get<TObject, TResult>(this TObject item, Func<TObject, TResult> selector) where TObject : class where TResult : class
        {
            Contract.Requires(selector != null);
            return item != null ? selector(item) : default(TResult);
        }

        public static bool In<TObject>(this TObject item, IEnumerable<TObject> sequence)
        {
            Contract.Requires(sequence != null);
            return sequence.Contains(item);
        }

        public static TObject CloneTyped<TObject>(this TObject item) where TObject : ICloneable
        {
            return (TObject)item.Clone();
        }

        /// <summary>
        /// Converts a string using the most defaults I can figure out.
        /// </summary>
        public static TResult To<TResult>(this object input)
        {
            // A non-string input fails the string cast, while a null input passes through as null.
            return (TResult)Conversion.Convert((string)input, typeof(TResult));
        }

        /// <summary>
        /// Converts a string using the most defaults I can figure out.
        /// </summary>
        public static TResult To<TResult>(this object input, object emptyValue)
        {
            return (TResult)Conversion.Convert((string)input, typeof(TResult), emptyValue);
        }

        public static IEnumerable<TResult> To<TResult>(this IEnumerable<object> input)
        {
            Contract.Requires(input != null);
            // Lazy: each element is converted only when the result is enumerated.
            return input.Select(t => To<TResult>(t));
        }

        public static TResult[] ToArray<TResult>(this IEnumerable<object> input)
        {
            Contract.Requires(input != null);
            return input.To<TResult>().ToArray();
        }
    }
}
