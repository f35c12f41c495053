using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Writes a date with the day, the full month name and a two-digit year, for example
    /// 05-March-24, in the current culture. No date gives empty text.
    /// </summary>
    public class DatetimeMonthTextConverter : IValueConverter
    {
        private const string MonthTextFormat = "dd-MMMM-yy";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime date ? date.ToString(MonthTextFormat, culture ?? CultureInfo.CurrentCulture) : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string text
                && DateTime.TryParseExact(text, MonthTextFormat, culture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out var date))
            {
                return date;
            }

            return null;
        }
    }
}
