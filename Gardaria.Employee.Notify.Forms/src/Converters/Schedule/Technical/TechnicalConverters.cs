/*
 * Formats a FlightExtended arrival or departure time as "HH:mm" plus a marker showing which time
 * was used. Actual (A) comes first, then estimated (E), then scheduled (S). Both converters use
 * the same order. They return an empty string for a value that is not a FlightExtended, or when
 * all three times are missing.
 */
using Xamarin.Forms;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
using Gardaria.Employee.Notify.Resources;
using System;
using System.Globalization;

namespace Gardaria.Employee.Notify.Forms.Converters.Schedule.Technical
{
    public class TimeArrivalFormatedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var flight = value as FlightExtended;

            if (flight == null) return string.Empty;

            // The order matters: an actual time hides any estimate, e.g. an actual 14:05 with an
            // estimated 13:50 shows "14:05 (A)"; the culture argument is not passed to ToString.
            if (flight.ActualTimeOfArrival.HasValue)
                return flight.ActualTimeOfArrival.Value.ToString("HH:mm") + " (A)";

            if (flight.EstimatedTimeOfArrival.HasValue)
                return flight.EstimatedTimeOfArrival.Value.ToString("HH:mm") + " (E)";

            if (flight.ScheduledTimeOfArrival.HasValue)
                return flight.ScheduledTimeOfArrival.Value.ToString("HH:mm") + " (S)";

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class TimeDepartureFormatedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var flight = value as FlightExtended;

            if (flight == null) return string.Empty;

            // Same precedence as arrival: an actual departure wins over estimated, and estimated
            // wins over scheduled.
            if (flight.ActualTimeOfDeparture.HasValue)
                return flight.ActualTimeOfDeparture.Value.ToString("HH:mm") + " (A)";

            if (flight.EstimatedTimeOfDeparture.HasValue)
                return flight.EstimatedTimeOfDeparture.Value.ToString("HH:mm") + " (E)";

            if (flight.ScheduledTimeOfDeparture.HasValue)
                return flight.ScheduledTimeOfDeparture.Value.ToString("HH:mm") + " (S)";

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
