using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Writes a date as text in the current culture: with the format given as ConverterParameter,
    /// else as "dd MMM yyyy" (the way the staff pages show dates). No date gives an empty string.
    /// </summary>
    public class DatetimeToStringConverter : IValueConverter
    {
        private const string DefaultFormat = "dd MMM yyyy";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime date))
            {
                return string.Empty;
            }

            var format = parameter as string;
            return date.ToString(string.IsNullOrEmpty(format) ? DefaultFormat : format, culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reads a shown date back in the same format and culture; text that is no date leaves the
        /// source as it is.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var format = parameter as string;
            return DateTime.TryParseExact(value as string, string.IsNullOrEmpty(format) ? DefaultFormat : format, culture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out var date)
                ? date
                : Binding.DoNothing;
        }
    }
}
