/*
 * Picks a text colour from an availability value that arrives as a numeric string, so negative
 * amounts stand out in #d4470f.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class AvailabilityPointToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: "-2" parses to -2 and gives #d4470f, while "0" gives #333333.
            return int.Parse((string)value) >= 0 ? Color.FromHex("#333333") : Color.FromHex("#d4470f");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
