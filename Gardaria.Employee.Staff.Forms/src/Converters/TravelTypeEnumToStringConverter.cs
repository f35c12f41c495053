using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Name of a kind of trip, with the labels of the travels main page: a prioritary standby, a
    /// standby, a service flight or a ZED agreement flight; other kinds show their own name.
    /// </summary>
    public class TravelTypeEnumToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is TravelType type))
            {
                return string.Empty;
            }

            string key;
            switch (type)
            {
                case TravelType.Prioritary:
                    key = "Travels_Search_Flight_Prioritary_Standby";
                    break;
                case TravelType.Standby:
                    key = "Travels_Search_Flight_Standby";
                    break;
                case TravelType.SRV:
                case TravelType.SERVICES:
                    key = "Travels_Service_Flights";
                    break;
                case TravelType.ZED:
                    key = "Travels_ZED_Agreements";
                    break;
                default:
                    return type.ToString();
            }

            return AppResources.ResourceManager.GetString(key, AppResources.Culture) ?? type.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
