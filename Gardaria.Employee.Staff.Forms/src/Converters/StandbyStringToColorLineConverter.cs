using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Colour of the line under a standby count (requests or free seats, as text): yellow while there is at least one, light grey when there is none.
    /// </summary>
    public class StandbyStringToColorLineConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return int.TryParse(value?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var count) && count > 0
                ? Color.FromHex("#ffcc00")
                : Color.FromHex("#e6e6e6");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
