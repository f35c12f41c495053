/*
 * Guard helpers that either return silently or throw when a rule is broken: null references,
 * values outside bounds and blank strings. Comparisons go through IComparable<T>.CompareTo, so
 * they work for any comparable type.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace DRADAZO.Ops.Mobile.OperationResult.Client.Helpers
{
    internal static class SentinelHelper
    {
        public static void ArgumentNull<T>(T value, string parameterName)
            where T : class
        {
            ArgumentNull(value, parameterName, string.Empty);
        }

        public static void ArgumentNull<T>(T value, string parameterName, string message)
            where T : class
        {
            if (value != null)
                return;

            throw new ArgumentNullException(parameterName, message);
        }

        /// <summary>
        /// Throws only when argument is strictly below threshold: with threshold 5, argument 4
        /// throws and 5 passes.
        /// </summary>
        public static void ArgumentLessThan<T>(string parameter, T argument, T threshold)
            where T : IComparable<T>
        {
            if (argument.CompareTo(threshold) < 0)
                throw new ArgumentOutOfRangeException(parameter);
        }

        /// <summary>
        /// Throws only when argument is strictly above threshold; equal values pass.
        /// </summary>
        public static void ArgumentGreaterThan<T>(string parameter, T argument, T threshold)
            where T : IComparable<T>
        {
            if (argument.CompareTo(threshold) > 0)
                throw new ArgumentOutOfRangeException(parameter);
        }

        public static void ArgumentOutOfRange<T>(string parameter, T argument, T min, T max)
            where T : IComparable<T>
        {
            ArgumentOutOfRange(parameter, argument, min, max, string.Empty);
        }

        /// <summary>
        /// Both bounds are inclusive: with min 1 and max 10, values 1 and 10 pass while 0 and 11
        /// throw. A null or empty message yields the exception with its default text.
        /// </summary>
        public static void ArgumentOutOfRange<T>(string parameter, T argument, T min, T max, string message)
            where T : IComparable<T>
        {
            if (argument.CompareTo(min) >= 0 && argument.CompareTo(max) <= 0)
                return;

            if (string.IsNullOrEmpty(message))
                throw new ArgumentOutOfRangeException(parameter);

            throw new ArgumentOutOfRangeException(parameter, message);
        }


        /// <summary>
        /// Rejects null, empty and whitespace-only strings, and otherwise returns the same value so
        /// the check can be used inline.
        /// </summary>
        public static string NotEmpty(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException("El argumento 'value' no puede estar vacio");
            }
            return value;
        }

        /// <summary>
        /// Returns the argument unchanged after the null check; the reported parameter name is
        /// always "argument", not the caller's.
        /// </summary>
        public static T PassThroughNonNull<T> (T argument)
            where T : class
        {
            ArgumentNull(argument, nameof(argument));

            return argument;
        }
    }
}
