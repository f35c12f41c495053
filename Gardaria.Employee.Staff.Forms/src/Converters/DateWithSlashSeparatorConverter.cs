/*
 * Formats typed digits as a slash-separated date by stripping every non-digit and inserting a
 * slash after the second and fourth digits.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class DateWithSlashSeparatorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Format(value.ToString());
        }

        /// <summary>
        /// Back-conversion reapplies the same formatting, so the source value keeps the slashes
        /// too.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Format(value.ToString());
        }

        public static string Format(string value)
        {
            var digitsOnly = Regex.Replace(value, @"\D", "");

            if (digitsOnly.Length < 3)
                return digitsOnly;

            // Examples: "123" gives "12/3", "1234" gives "12/34" and "12345678" gives
            // "12/34/5678"; two digits or fewer come back unchanged.
            return digitsOnly.Length < 5
                ? $"{digitsOnly.Substring(0, 2)}/{digitsOnly.Substring(2)}"
                : $"{digitsOnly.Substring(0, 2)}/{digitsOnly.Substring(2, 2)}/{digitsOnly.Substring(4)}";
        }
    }
}
