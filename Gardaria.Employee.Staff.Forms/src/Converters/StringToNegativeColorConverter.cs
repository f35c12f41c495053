using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Colour of an amount written as text: the alert colour when it is negative ("-52.00€"),
    /// the regular dark colour otherwise.
    /// </summary>
    public class StringToNegativeColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value?.ToString()?.Trim();
            return !string.IsNullOrEmpty(text) && text.StartsWith("-", StringComparison.Ordinal) ? Color.FromHex("#d4470f") : Color.FromHex("#333333");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
