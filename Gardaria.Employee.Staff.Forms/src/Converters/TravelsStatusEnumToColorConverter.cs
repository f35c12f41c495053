using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Colour of a booking status, as the other staff statuses are coloured: a draft in the draft
    /// green, a sent, confirmed or flown booking in olive, any cancellation or failure in the alert
    /// colour, and a booking still in progress in grey.
    /// </summary>
    public class TravelsStatusEnumToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is TravelStatus status))
            {
                return Color.Transparent;
            }

            switch (status)
            {
                case TravelStatus.Draft:
                    return Color.FromHex("#23aba1");
                case TravelStatus.Saved:
                case TravelStatus.Confirmed:
                case TravelStatus.Assigned:
                case TravelStatus.Completed:
                    return Color.FromHex("#999900");
                case TravelStatus.Cancelled:
                case TravelStatus.PartiallyCancelledDeparture:
                case TravelStatus.PartiallyCancelledArrival:
                case TravelStatus.Deleted:
                case TravelStatus.Failure:
                case TravelStatus.FlightCancelled:
                case TravelStatus.ReturnFlightCancelled:
                    return Color.FromHex("#d2460c");
                default:
                    return Color.FromHex("#999999");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
