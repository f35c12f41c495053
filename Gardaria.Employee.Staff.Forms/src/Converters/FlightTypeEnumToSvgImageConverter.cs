/*
 * Supplies the flight icon for a FlightType by passing an SVG file name to the base
 * string-to-image converter.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class FlightTypeEnumToSvgImageConverter : StaffStringToImageSourceConverter, IValueConverter
    {
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both listed types and every other value, including null, end with plane-booking.svg,
            // so the icon does not vary with the flight type.
            string imageName = "plane-booking.svg";

            if (value != null)
            {
                switch ((FlightType)value)
                {
                    case FlightType.SingleWay:
                        imageName = "plane-booking.svg";
                        break;

                    case FlightType.RoundWay:
                        imageName = "plane-booking.svg";
                        break;
                }
            }

            return base.Convert(imageName, targetType, parameter, culture);
        }
    }
}
