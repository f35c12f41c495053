using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Name of a booking status in the current language: the text of the status' translation key
    /// (Draft shows Booking_Draft, Saved shows Booking_Sended, ...); a status with no translated
    /// name shows its own name.
    /// </summary>
    public class TravelsStatusEnumToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is TravelStatus status))
            {
                return string.Empty;
            }

            var key = status.GetTraslationKey();
            var text = string.IsNullOrEmpty(key) ? null : AppResources.ResourceManager.GetString(key, AppResources.Culture);
            return text ?? status.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
