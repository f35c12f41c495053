using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Icon of the departure day box: the yellow dot once a departure day is picked, the calendar
    /// icon while it is still to be picked.
    /// </summary>
    public class SelectedDepartureDayImageToSourceConverter : StaffStringToImageSourceConverter, IValueConverter
    {
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var imageName = value is DateTime ? "oval_amarillo.svg" : "calendar-carrousel.svg";
            return base.Convert(imageName, targetType, parameter, culture);
        }

        public new object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
