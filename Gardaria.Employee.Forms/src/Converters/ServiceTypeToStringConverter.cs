/*
 * Builds the service-type button label from the localized prefix and the value, or the prefix and
 * a dash when the value is the NoService marker.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Forms.Converters
{
    public class ServiceTypeToStringConverter : MvxValueConverter<string, string>
    {
		private const string NoService = "NoService";

		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
			if (value == NoService)
				return $"{AppResources.Calendar_Activity_Flight_Page_Button_ServiceType} -";
			
			return $"{AppResources.Calendar_Activity_Flight_Page_Button_ServiceType} {value}";
        }
    }
}
