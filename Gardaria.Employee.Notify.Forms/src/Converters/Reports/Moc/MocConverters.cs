/*
 * Converters for MOC rows that compare the lowercased ToString text of the bound value with fixed
 * status or waiting-time words. Status gives a color (open versus any other non-empty text) and a
 * visibility flag, and waiting time gives one color for each level. Null or empty input gives
 * white or false.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters.Reports.Moc
{
    public class MocStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var mocStatus = value != null ? value.ToString() : null;

            // Any non-empty status other than "open", e.g. "Closed", takes the teal color; ToLower
            // uses the current culture.
            return string.IsNullOrEmpty(mocStatus) ? Color.FromHex("#FFFFFF") : Color.FromHex(mocStatus.ToLower().Equals("open") ? "#ffcc00" : "#0da398");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class MocStatusToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The words are lowercase because the status is lowercased before the lookup, so
            // "Assistance Confirmed" matches; null becomes an empty string, which is not in the
            // array, so the result is false.
            var validValues = new[] { "open", "assistance confirmed" };
            var mocStatus = value != null ? value.ToString() : null;

            return validValues.Contains(mocStatus?.ToLower() ?? string.Empty);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    public class MocWaitingTimeToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var mocWaitingTime = value != null ? value.ToString() : null;

            if (string.IsNullOrEmpty(mocWaitingTime))
                return Color.FromHex("#FFFFFF");

            // Levels are checked from low to very high, and an unrecognized level such as
            // "critical" falls through to white.
            if (mocWaitingTime.ToLower().Equals("low"))
                return Color.FromHex("#0da398");

            if (mocWaitingTime.ToLower().Equals("medium"))
                return Color.FromHex("#e8a85c");

            if (mocWaitingTime.ToLower().Equals("high"))
                return Color.FromHex("#d6783e");

            if (mocWaitingTime.ToLower().Equals("very high"))
                return Color.FromHex("#d2460c");

            return Color.FromHex("#FFFFFF");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
