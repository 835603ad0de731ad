using System;
using System.Diagnostics.Contracts;

namespace Fentevan.Base {
    public static class Conversion {
        /// <summary>
        /// Converts string into a type (note that nullable and enum are also supported). If value is null empty then an exception is thrown.
        /// </summary>
        /// <param name="input">Input value.</param>
        /// <param name="type">The type that the input should be converted to.</param>
        /// <returns>Converted object.</returns>
        public static object Convert(string input, Type type) {
            // Whitespace-only strings are treated as missing, just like null and "".
            if (input.IsNothing()) {
                // Reference types and Nullable<T> get null; any other value type has no empty
                // value, so it throws.
                if (type.IsClass || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))) {
                    return null; // default value for type.
                }
                throw new ArgumentNullException("input", "input cannot be null or empty.");
            }
            return ConvertCore(input, type);
        }

        /// <summary>
        /// Converts string into a type (note that nullable and enum are also supported). If value is null or empty then it returns <paramref name="emptyValue"/>.
        /// </summary>
        /// <param name="input">Input value.</param>
        /// <param name="type">The type that the input should be converted to.</param>
        /// <param name="emptyValue">Value to return if input is null or empty.</param>
        /// <returns>Converted object.</returns>
        public static object Convert(string input, Type type, object emptyValue) {
            if (input.IsNothing()) {
                // emptyValue is returned as given, without checking that it matches type.
                return emptyValue;
            }
            return ConvertCore(input, type);
        }

        private static object ConvertCore(string input, Type type) {
            Contract.Assert(input != null);
            // Strings are returned before collapsing, and are never trimmed or changed.
            if (type == typeof(string))
                return input;

            // Nullable<int> is parsed as int; the boxed int then unboxes to int? in the caller.
            type = CollapseType(type);

            if (type == typeof(short))
                return short.Parse(input);
            if (type == typeof(int))
                return int.Parse(input);
            if (type == typeof(long))
                return long.Parse(input);
            if (type == typeof(ushort))
                return ushort.Parse(input);
            if (type == typeof(uint))
                return uint.Parse(input);
            if (type == typeof(ulong))
                return ulong.Parse(input);
            if (type == typeof(byte))
                return byte.Parse(input);
            if (type == typeof(sbyte))
                return sbyte.Parse(input);
            if (type == typeof(Guid))
                return new Guid(input);
            if (type == typeof(DateTime))
                return DateTime.Parse(input);
            if (type == typeof(bool))
                return bool.Parse(input);
            if (type == typeof(float))
                return float.Parse(input);
            if (type == typeof(double))
                return double.Parse(input);
            if (type == typeof(decimal))
                return decimal.Parse(input);
            if (type.IsEnum)
                return Enum.Parse(type, input, true);

            throw new ArgumentException(string.Format("Type {0} not supported.", type));
        }

        private static Type CollapseType(Type type) {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                return type.GetGenericArguments()[0];
            return type;
        }
    }
}
