using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Icon at the corner of a booking card: the red bin on a draft, which can be deleted from the
    /// list, the forward arrow on any other booking.
    /// </summary>
    public class TravelsStatusEnumToImageConverter : StaffStringToImageSourceConverter, IValueConverter
    {
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var imageName = value is TravelStatus status && status == TravelStatus.Draft ? "trash-booking-red.svg" : "forward-booking.svg";
            return base.Convert(imageName, targetType, parameter, culture);
        }

        public new object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
