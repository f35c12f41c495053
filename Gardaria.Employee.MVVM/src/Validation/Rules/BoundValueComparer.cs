using System;
using System.Globalization;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    /// <summary>
    /// Compares a form value with a configured bound for MinValueRule and MaxValueRule.
    /// </summary>
    internal static class BoundValueComparer
    {
        /// <summary>
        /// True when the value is empty or there is no bound; otherwise both are read as numbers
        /// ("1500,50" and "1500.50" are the same) or, failing that, as dates, and compared with
        /// <paramref name="isWithin"/>(value, bound). Values that read as neither fail.
        /// </summary>
        public static bool IsWithinBound(object value, object bound, Func<IComparable, IComparable, bool> isWithin)
        {
            var valueText = ToInvariantText(value);
            var boundText = ToInvariantText(bound);
            if (string.IsNullOrWhiteSpace(valueText) || string.IsNullOrWhiteSpace(boundText))
            {
                return true;
            }

            if (TryReadNumber(valueText, out var number) && TryReadNumber(boundText, out var numberBound))
            {
                return isWithin(number, numberBound);
            }

            if (TryReadDate(value, valueText, out var date) && TryReadDate(bound, boundText, out var dateBound))
            {
                return isWithin(date, dateBound);
            }

            return false;
        }

        private static string ToInvariantText(object value)
        {
            return value is IFormattable formattable
                ? formattable.ToString(null, CultureInfo.InvariantCulture)
                : value?.ToString();
        }

        private static bool TryReadNumber(string text, out decimal number)
        {
            return decimal.TryParse(text.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out number);
        }

        private static bool TryReadDate(object value, string text, out DateTime date)
        {
            if (value is DateTime dateTime)
            {
                date = dateTime;
                return true;
            }

            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }
    }
}
