using System;

namespace Gardaria.Employee.Forms
{
    /// <summary>
    /// The string members of newer frameworks that the forms code calls and netstandard2.0
    /// lacks.
    /// </summary>
    internal static class StringCompatibilityExtensions
    {
        /// <summary>
        /// Whether <paramref name="value"/> occurs in <paramref name="text"/>, compared as
        /// <paramref name="comparisonType"/> says.
        /// </summary>
        public static bool Contains(this string text, string value, StringComparison comparisonType)
        {
            return text.IndexOf(value, comparisonType) >= 0;
        }

        /// <summary>
        /// <paramref name="text"/> split at each occurrence of <paramref name="separator"/>.
        /// </summary>
        public static string[] Split(this string text, string separator, StringSplitOptions options)
        {
            return text.Split(new[] { separator }, options);
        }
    }
}
