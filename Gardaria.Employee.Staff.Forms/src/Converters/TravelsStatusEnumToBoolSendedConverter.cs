using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// True for a booking that has been sent (status Saved), so its card is raised above the
    /// drafts and closed bookings around it.
    /// </summary>
    public class TravelsStatusEnumToBoolSendedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TravelStatus status && status == TravelStatus.Saved;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
