/*
 * Turns a FlightType into its localized label from AppResources; any value other than SingleWay or
 * RoundWay gives an empty string.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class FlightTypeEnumToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string response = string.Empty;

            // The value is unboxed directly, so a null value throws rather than giving the empty
            // default.
            switch ((FlightType)value)
            {
                case FlightType.SingleWay:
                    response = AppResources.Travels_Search_Flight_OneTrip;
                    break;

                case FlightType.RoundWay:
                    response = AppResources.Travels_Search_Flight_RoundedTrip;
                    break;
            }

            return response;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverse binding throws.
            throw new InvalidOperationException();
        }
    }
}
