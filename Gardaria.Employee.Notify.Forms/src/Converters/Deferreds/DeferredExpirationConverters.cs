using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters.Deferreds
{
    /// <summary>
    /// Shared rule of the deferred items' dates: a deferred item is expired once its expected date
    /// (UTC) has passed; an item without an expected date never expires.
    /// </summary>
    internal static class DeferredExpiration
    {
        internal static readonly Color ExpiredColor = Color.FromHex("#D2460C");
        internal static readonly Color DefaultColor = Color.FromHex("#454545");

        internal static bool IsExpired(object value) => value is DateTime expectedDate && DateTime.UtcNow > expectedDate;
    }

    /// <summary>
    /// Orange-red for an expired deferred item's expiry date, dark grey otherwise.
    /// </summary>
    public class DeferredExpirationDateToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DeferredExpiration.IsExpired(value) ? DeferredExpiration.ExpiredColor : DeferredExpiration.DefaultColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A colour does not give back the date.
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Bold text for an expired deferred item's expiry date, regular otherwise.
    /// </summary>
    public class DeferredExpirationDateToBoldFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DeferredExpiration.IsExpired(value) ? FontAttributes.Bold : FontAttributes.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Colour of the deferred items' last update: data older than a day (the time after which the
    /// app's cached data expires) shows orange-red, fresher data dark grey.
    /// </summary>
    public class DeferredLastUpdateToColorConverter : IValueConverter
    {
        private static readonly TimeSpan MaximumAge = TimeSpan.FromMinutes(24 * 60);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isOutdated = !(value is DateTime lastUpdateUtc) || DateTime.UtcNow - lastUpdateUtc > MaximumAge;
            return isOutdated ? DeferredExpiration.ExpiredColor : DeferredExpiration.DefaultColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
