/*
 * Shows an element unless the text of its value parses as a zero TimeSpan. "00:00:00" gives false,
 * while unparseable text such as "n/a" or any nonzero span gives true.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    public class TimeSpanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TimeSpan validTime;
            if (!TimeSpan.TryParse(value.ToString(), out validTime)) return true;

            if (validTime == new TimeSpan(0, 0, 0)) return false;

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
