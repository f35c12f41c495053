using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Highlights the box of the initial day of a holiday request while it is still to be picked (no date yet); once a
    /// date is chosen the box is white, as the return date box is.
    /// </summary>
    public class CalendarInitialSelectDateToBackgroundColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime ? Color.FromHex("#FFFFFF") : Color.FromHex("#ffcc00");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
