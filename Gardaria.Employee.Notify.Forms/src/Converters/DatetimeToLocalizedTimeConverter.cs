using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Shows a UTC date and time in the device's local time, in the format given as the converter
    /// parameter ("dd/MM/yy HH:mm" when none is given). A date without kind is taken as UTC, since
    /// the app stores its update times that way; no date gives empty text.
    /// </summary>
    public class DatetimeToLocalizedTimeConverter : IValueConverter
    {
        private const string DefaultFormat = "dd/MM/yy HH:mm";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime date))
            {
                return string.Empty;
            }

            var localDate = date.Kind == DateTimeKind.Local ? date : DateTime.SpecifyKind(date, DateTimeKind.Utc).ToLocalTime();
            var format = parameter as string;
            return localDate.ToString(string.IsNullOrEmpty(format) ? DefaultFormat : format, culture ?? CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var format = parameter as string;
            if (value is string text
                && DateTime.TryParseExact(text, string.IsNullOrEmpty(format) ? DefaultFormat : format,
                    culture ?? CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out var localDate))
            {
                return localDate.ToUniversalTime();
            }

            return null;
        }
    }
}
