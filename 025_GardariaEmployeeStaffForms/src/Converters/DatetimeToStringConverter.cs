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

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
